/*
 * Drives WeChat login and sharing by calling Java methods on the current Unity activity. Results
 * come back through LoginCallBack and ShareBack, which notify Lua first and then an optional C#
 * delegate. Initialize hands the activity this GameObject's name and the app id.
 */
using UnityEngine;
using LuaFramework;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
public class WXSDKManager : MonoSingleton<WXSDKManager>
{
    public delegate void WXSDKCallBack(string code);
    public WXSDKCallBack LoginCallBackDelegate;

    public delegate void WXSDKShareCallBack(bool state);
    public WXSDKShareCallBack ShareCallBackDelegate;

    const string WXAPPID = "YOUR_WX_APP_ID";

    AndroidJavaObject curActivity;
    /// <summary>
    /// Looked up once from UnityPlayer.currentActivity and then cached; the lookup needs the
    /// Android player.
    /// </summary>
    AndroidJavaObject CurActivity
    {
        get
        {
            if (curActivity == null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return curActivity;
        }
    }

    public void Initialize()
    {
        UnityEngine.Debug.Log("WX Initialize" + gameObject.name + " " + "WXAPPID:" + WXAPPID);
        CurActivity.Call("InitSDK", new object[] { gameObject.name, WXAPPID });
    }

    public bool WXAppInstalled()
    {
        return CurActivity.Call<bool>("WXAppInstalled");
    }

    public void Login()
    {
        UnityEngine.Debug.Log("WX login");
        // The bool returned by ReqLogin is discarded.
        CurActivity.Call<bool>("ReqLogin");
    }

    /// <summary>
    /// 微信登录Lua回调
    /// </summary>
    /// <param name="code"></param>
    public void LoginCallBack(string code)
    {
        UnityEngine.Debug.Log("WX LoginCallBack"+code);
        // Lua is notified before the C# delegate; both receive the code as passed in.
        CallMethod("LoginCallBack",code);
        if (null != LoginCallBackDelegate)
		{
            LoginCallBackDelegate(code); //c# 回调 
		}
    }

    public void ShareBack(string state)
    {
        // Lua receives every state string. "OK" gives the delegate true; "CANCEL", "DENIED" and
        // "UNKNOW" give false; any other string reaches only Lua.
        CallMethod("ShareBack", state);

        switch (state)
        {
            case "OK":
                if (null != ShareCallBackDelegate)
                {
                    ShareCallBackDelegate(true); //c# 回调 
                }
                break;

            case "CANCEL":
                if (null != ShareCallBackDelegate)
                {
                    ShareCallBackDelegate(false); //c# 回调 
                }
                break;

            case "DENIED":
                if (null != ShareCallBackDelegate)
                {
                    ShareCallBackDelegate(false); //c# 回调 
                }
                break;

            case "UNKNOW":
                if (null != ShareCallBackDelegate)
                {
                    ShareCallBackDelegate(false); //c# 回调 
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 分享文本
    /// </summary>
    /// <param name="text"></param>
    /// <param name="isCircle">true:朋友圈  false:好友</param>
    /// <returns></returns>
    public bool ShareText(string text, bool isCircle)
    {
        // Returns whatever bool the Java ShareText method reports.
        return CurActivity.Call<bool>("ShareText", text, isCircle);
    }

    /// <summary>
    /// 分享链接
    /// </summary>
    /// <param name="url"></param>
    /// <param name="title"></param>
    /// <param name="desc"></param>
    /// <param name="isCircle">true:朋友圈  false:好友</param>
    public void ShareUrl(string url, string title, string desc, bool isCircle)
    {
        CurActivity.Call("ShareUrl", url, title, desc, isCircle);
    }

    /// <summary>
    /// 分享文本带回调
    /// </summary>
    /// <param name="text"></param>
    /// <param name="isCircle">true:朋友圈  false:好友</param>
    public void ShareTxtCB(string text, bool isCircle)
    {
        CurActivity.Call("ShareTxtCB", text, isCircle);
    }

    /// <summary>
    /// 分享本地图片
    /// </summary>
    /// <param name="ImgPath"></param>
    /// <param name="isCircle">true:朋友圈  false:好友</param>
    public void ShareImg(string ImgPath,bool isCircle)
    {
        CurActivity.Call("ShareImg", ImgPath, isCircle);
    }

    /// <summary>
    /// 获取房间号
    /// </summary>
    /// <param name=""></param>
    public string GetRoomID()
    {
        return CurActivity.Call<string>("GetRoomID");
    }

    /// <summary>
    /// 获取邀请码
    /// </summary>
    /// <param name=""></param>
    public string GetCode()
    {
        return CurActivity.Call<string>("GetCode");
    }

    public void ShareImg()
    {
        // Takes a screenshot and, in its completion callback, shares ScreenShotTool.TexPath with
        // isCircle false.
        MonoSingleton<ScreenShotTool>.Instance.TakeScreenShot(null, () =>
        {
            MonoSingleton<WXSDKManager>.Instance.ShareImg(MonoSingleton<ScreenShotTool>.Instance.TexPath, false);
        });
    }

    #region LuaCall
    public object[] CallMethod(string func, params object[] args)
    {
        // Same bridge as TcpNetWorkManager.CallMethod, here under the name WXSDKManager.
        return Util.CallMethod("WXSDKManager", func, args);
    }
    #endregion
}
