// Stand-in for the web-view plug-in (UniWebView): Load fetches url over HTTP and raises OnLoadComplete
// with the outcome; showing, closing and cleaning only set state that can be read.
using System.Collections;
using UnityEngine;

public struct UniWebViewEdgeInsets
{
    public int top, left, bottom, right;
    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}

public struct UniWebViewMessage
{
    public string rawMessage;
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;

    public string url;
    public UniWebViewEdgeInsets insets;
    public Color backgroundColor { get; private set; }
    public string content { get; private set; }
    public bool isShown { get; private set; }
    public bool cacheCleaned { get; private set; }
    public bool cookiesCleaned { get; private set; }

    public void SetBackgroundColor(Color color) { backgroundColor = color; }

    public void Load() { StartCoroutine(Fetch(new WWW(url))); }

    IEnumerator Fetch(WWW www)
    {
        yield return www;
        content = www.error == null ? www.text : null;
        if (OnLoadComplete != null) OnLoadComplete(this, www.error == null, www.error);
    }

    public void ShowWebView() { isShown = true; }
    public void CloseWebView() { isShown = false; }
    public void CleanCache() { cacheCleaned = true; }
    /// <summary>
    /// The key is ignored and any call sets cookiesCleaned, whereas UniWebView clears only the
    /// cookies for the key it is given.
    /// </summary>
    public void CleanCookie(string key) { cookiesCleaned = true; }
}
