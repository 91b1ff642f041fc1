/*
 * Shows a recharge page in a UniWebView component added to this object. Initialize adds the
 * component if it is missing and subscribes the callbacks. OpenWebView sets fixed insets, a
 * transparent background and the URL, then loads. OnLoadComplete shows the view on success or logs
 * the error. CloseWebView closes it and clears the cache and cookies. Uninitialize removes the
 * subscriptions.
 */
using UnityEngine;
using Utility.Utils;
using LuaFramework;

/// <summary>
/// 充值
/// </summary>
public class SFRecharge : MonoSingleton<SFRecharge>
{
    private WWW _www;
    private UniWebView _webView;
    /// <summary>
    /// Zero alpha makes the web view background fully transparent.
    /// </summary>
    private Color color = new Color(1,1,1,0);

    #region 初始化加载

    public void Initialize()
    {
        if (_webView == null)
        {
            _webView = base.gameObject.AddComponent<UniWebView>();
        }
        // Each call adds the handlers again, so Initialize should run once for each Uninitialize.
        _webView.OnLoadComplete += OnLoadComplete;
        _webView.OnReceivedMessage += OnReceivedMessage;
        _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
    }

    public static int ConvertPixelToPoint(float pixel, bool width)
    {
        // Truncates toward zero; the width flag has no effect.
        return (int)pixel;
    }

    public void SetInsets(int left, int top, int right, int bottom)
    {
        // UniWebViewEdgeInsets takes top, left, bottom, right. SetUrl's call (65,95,95,65)
        // therefore gives top 95, left 65, bottom 65, right 95.
        _webView.insets = new UniWebViewEdgeInsets(ConvertPixelToPoint(top, false), ConvertPixelToPoint(left, false), ConvertPixelToPoint(bottom, false), ConvertPixelToPoint(right, false));
    }

    public void SetUrl(string url)
    {
        SetInsets(65, 95, 95, 65);
        _webView.SetBackgroundColor(color);
        _webView.url = url;
        _webView.Load();
    }
    #endregion

    #region 充值窗口
    /// <summary>
    /// 打开充值窗口
    /// </summary>
    public void OpenWebView(string url)
    {
        // Does nothing before Initialize has created the component.
        if (_webView != null)
        {
            SetUrl(url);
        }
    }

    /// <summary>
    /// 关闭充值窗口
    /// </summary>
    public void CloseWebView()
    {
        // Assumes Initialize has run, because _webView is used without a null check.
        _webView.CloseWebView();
        _webView.CleanCache();
        _webView.CleanCookie(null);
    }
    #endregion


    #region CallBack 充值相关
    public void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            // The page is shown only after a successful load; a failed load leaves it hidden.
            _webView.ShowWebView();
        }
        else
        {
            Debug.LogError("Something wrong in webview loading: " + errorMessage);
        }
    }

    public void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {

    }

    public void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {

    }
    #endregion

    public void Uninitialize()
    {
        _webView.OnLoadComplete -= OnLoadComplete;
        _webView.OnReceivedMessage -= OnReceivedMessage;
        _webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
    }
}
