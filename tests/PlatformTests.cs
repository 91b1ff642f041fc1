/*
 * Checks the platform managers by reading back the Java calls that AndroidJavaObject records and
 * by sending the answers a device would send as Unity messages. It covers WXSDKManager calls and
 * callbacks, the voice manager driven by per-frame polling, QR image sharing, screenshot sharing,
 * the recharge web view and the IP location lookup. Local servers from World.Http answer the web
 * requests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using gcloud_voice;
using LuaFramework;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlatformTests
    {
        static object[] Last(string module) { return LuaManager.Instance.CallFunction("Last", module); }

        static object[] Call(string method)
        {
            // Returns the arguments of the latest recorded call to the named Java method, and
            // throws if there was none.
            return AndroidJavaObject.calls.Last(c => c.Key == method).Value;
        }

        static void StartWithLua()
        {
            World.Start();
            World.RunLua("Helpers.lua", LuaTests.Helpers);
        }

        [Fact]
        public void WeChatCallsTheActivityAndTakesItsAnswers()
        {
            StartWithLua();
            var wx = MonoSingleton<WXSDKManager>.Instance;
            string code = null;
            var shares = new List<bool>();
            wx.LoginCallBackDelegate = c => code = c;
            wx.ShareCallBackDelegate = s => shares.Add(s);

            wx.Initialize();
            wx.Login();
            wx.ShareUrl("http://127.0.0.1/room", "title", "desc", true);
            wx.ShareText("hi", false);
            // InitSDK gets the manager's GameObject name, which is the name the test later uses to
            // find the object and send it answers.
            Assert.Equal(new object[] { "WXSDKManager", "YOUR_WX_APP_ID" }, Call("InitSDK"));
            Assert.Empty(Call("ReqLogin"));
            Assert.Equal(new object[] { "http://127.0.0.1/room", "title", "desc", true }, Call("ShareUrl"));
            Assert.Equal(new object[] { "hi", false }, Call("ShareText"));

            GameObject device = GameObject.Find("WXSDKManager");
            device.SendMessage("LoginCallBack", "code42");
            Assert.Equal("code42", code);
            Assert.Equal(new object[] { "LoginCallBack", "code42" }, Last("WXSDKManager"));
            // OK gives true, and CANCEL, DENIED and UNKNOW give false. ELSE gives no share
            // callback but still reaches Lua, so five answers give four results.
            foreach (var answer in new[] { "OK", "CANCEL", "DENIED", "UNKNOW", "ELSE" })
                device.SendMessage("ShareBack", answer);
            Assert.Equal(new[] { true, false, false, false }, shares);
            Assert.Equal(new object[] { "ShareBack", "ELSE" }, Last("WXSDKManager"));
        }

        [Fact]
        public void VoiceJoinsOnPollAndFollowsTheApp()
        {
            StartWithLua();
            var voice = MonoSingleton<GCloudManager>.Instance;
            var engine = (GCloudVoiceEngine)GCloudVoice.GetEngine();
            var joined = new List<string>();
            int[] speaking = null;
            voice.OnJoinRoomComplete = (c, room, member) => joined.Add(c + " " + room);
            voice.OnQuitRoomComplete = (c, room, member) => joined.Add(c + " " + room);
            voice.OnMemberVoiceMsg = (members, count) => speaking = members.Take(count).ToArray();

            voice.Initialize("open1", "app1", "key1");
            Assert.True(engine.initialized);
            Assert.Equal(new[] { "app1", "key1", "open1" }, new[] { engine.appID, engine.appKey, engine.openID });
            // Joining only starts the request. The next frame's poll delivers the completion to
            // the C# delegate and to Lua's OnJoinRoom with code 1.
            voice.JoinRoom("room1");
            Assert.Empty(joined);
            EngineHost.Frame();
            Assert.Equal(new[] { "GV_ON_JOINROOM_SUCC room1" }, joined);
            object[] lua = Last("VoiceManager");
            Assert.Equal(new object[] { "OnJoinRoom", 1L, "room1" }, lua.Take(3));

            // The test expects voice mode 4 to select HIGHQUALITY.
            voice.SetVoiceMode(4);
            voice.OpenMic();
            voice.OpenSpeaker();
            Assert.Equal(0, voice.TestingMic());
            Assert.True(engine.micOpen && engine.speakerOpen);
            Assert.Equal(GCloudVoiceMode.HIGHQUALITY, engine.mode);
            // EngineHost.Pause simulates the app pausing and resuming, and the engine follows each
            // change.
            EngineHost.Pause(true);
            Assert.True(engine.paused);
            EngineHost.Pause(false);
            Assert.False(engine.paused);
            // The queued member voice and the quit both arrive on the next poll; the delegate
            // keeps the first count members.
            engine.QueueMemberVoice(new[] { 3, 4 });
            voice.ExitRoom();
            EngineHost.Frame();

            Assert.Equal(new[] { 3, 4 }, speaking);
            Assert.Equal("GV_ON_QUITROOM_SUCC room1", joined.Last());
            Assert.Null(engine.room);
        }

        /// <summary>
        /// The texts of the QR codes that the 512 x 512 image file shows.
        /// </summary>
        static string[] Codes(string path)
        {
            // The 1×1 texture is resized by LoadImage to the file's dimensions.
            var image = new Texture2D(1, 1);
            Assert.True(image.LoadImage(File.ReadAllBytes(path)));
            Assert.Equal(512, image.width);
            // Pixels are flattened to three bytes each, dropping alpha, to match the RGB24 format
            // given to the decoder.
            var rgb = image.GetPixels32().SelectMany(c => new[] { c.r, c.g, c.b }).ToArray();
            var results = new ZXing.BarcodeReaderGeneric().DecodeMultiple(new ZXing.RGBLuminanceSource(rgb, 512, 512, ZXing.RGBLuminanceSource.BitmapFormat.RGB24));
            return results.Select(r => r.Text).ToArray();
        }

        [Fact]
        public void QrShareWritesTheCodeOnTheTemplateAndSharesItOnce()
        {
            World.Start();
            var qr = MonoSingleton<ZXingManager>.Instance;
            qr.Initialize(7, 200, 200);

            // The code is drawn on the template, saved to ZXingPath and shared on a later frame; a
            // last argument of 1 comes with true in the ShareImg call.
            qr.ShareZXImg("http://127.0.0.1/invite?code=7", 100, 150, 1);
            EngineHost.RunUntil(() => AndroidJavaObject.calls.Any(c => c.Key == "ShareImg"), 60);

            Assert.Equal(new object[] { qr.ZXingPath, true }, Call("ShareImg"));
            Assert.Equal(new[] { "http://127.0.0.1/invite?code=7" }, Codes(qr.ZXingPath));

            // After re-initialising and drawing at another position, the file decodes to the new
            // code alone.
            qr.Initialize(8, 200, 200);
            qr.ShareZXImg("http://127.0.0.1/invite?code=8", 300, 300, 1);
            EngineHost.RunUntil(() => Call("ShareImg")[0].Equals(qr.ZXingPath), 60);
            Assert.Equal(new[] { "http://127.0.0.1/invite?code=8" }, Codes(qr.ZXingPath));

            // Clearing the record lets the test check that one share makes exactly one Java call,
            // carrying false for a last argument of 0.
            AndroidJavaObject.calls.Clear();
            qr.ShareZXImg("again", 0, 0, 0);
            EngineHost.Frames(5);
            Assert.Equal(new object[] { qr.ZXingPath, false }, Assert.Single(AndroidJavaObject.calls).Value);
        }

        [Fact]
        public void ScreenshotIsSharedFromItsFile()
        {
            World.Start();
            // Within two frames the screen is saved to the ScreenShotTool file at screen size and
            // that path is shared.
            MonoSingleton<WXSDKManager>.Instance.ShareImg();
            EngineHost.Frames(2);

            string path = MonoSingleton<ScreenShotTool>.Instance.TexPath;
            Assert.Equal(new object[] { path, false }, Call("ShareImg"));
            var shot = new Texture2D(1, 1);
            Assert.True(shot.LoadImage(File.ReadAllBytes(path)));
            Assert.Equal(new[] { Screen.width, Screen.height }, new[] { shot.width, shot.height });
        }

        [Fact]
        public void RechargePageShowsWhenItLoadsAndClosesClean()
        {
            World.Start();
            string url;
            var server = World.Http(r => r.Url.AbsolutePath == "/pay" ? Encoding.UTF8.GetBytes("<html>pay</html>") : null, out url);
            var recharge = MonoSingleton<SFRecharge>.Instance;
            recharge.Initialize();
            var view = recharge.GetComponent<UniWebView>();
            int loads = 0;
            view.OnLoadComplete += (v, ok, error) => loads++;

            // The missing page loads with an error, which is logged and captured by World.Output,
            // and the view stays hidden.
            string output = World.Output(() =>
            {
                recharge.OpenWebView(url + "missing");
                EngineHost.RunUntil(() => loads == 1, 60);
            });
            Assert.Contains("Something wrong in webview loading", output);
            Assert.False(view.isShown);

            recharge.OpenWebView(url + "pay");
            Assert.True(EngineHost.RunUntil(() => view.isShown, 60));
            Assert.Equal("<html>pay</html>", view.content);
            Assert.Equal(new[] { 95, 65, 65, 95 }, new[] { view.insets.top, view.insets.left, view.insets.bottom, view.insets.right });
            Assert.Equal(new Color(1, 1, 1, 0), view.backgroundColor);
            recharge.CloseWebView();
            Assert.True(!view.isShown && view.cacheCleaned && view.cookiesCleaned);

            // After Uninitialize, OpenWebView shows nothing even ten frames later.
            recharge.Uninitialize();
            recharge.OpenWebView(url + "pay");
            EngineHost.Frames(10);
            Assert.False(view.isShown);
            Assert.Equal(new[] { 1280, 720 }, new[] { UniWebViewHelper.screenWidth, UniWebViewHelper.screenHeight });
            Assert.Equal("file:///android_asset/a.html", UniWebViewHelper.streamingAssetURLForPath("a.html"));
            server.Stop();
        }

        [Fact]
        public void LocationGivesTheCityTheTextOrNothingAfterFiveSeconds()
        {
            World.Start();
            string url;
            var server = World.Http(r => r.Url.AbsolutePath == "/location/ip"
                ? Encoding.UTF8.GetBytes("{\"address\":\"CN|" + r.QueryString["ip"] + "\",\"content\":{\"address_detail\":{\"city\":\"Chengdu\"}},\"status\":\"0\"}")
                : null, out url);
            LocationIPManager.GETADDRESSURL = url + "location/ip?ip={0}";
            var location = MonoSingleton<LocationIPManager>.Instance;
            var answers = new List<string>();

            // Two lookups run at once. One is a coroutine with a callback. The other is the string
            // overload, which returns "" at once and later passes its result to _onFinished, set
            // before any frame runs. Between them, the answers hold the city and the raw text.
            location.StartCoroutine(location.GetAddressForIP("1.2.3.4", s => answers.Add(s)));
            location._onFinished = s => answers.Add(s);
            Assert.Equal("", location.GetCityForIP("5.6.7.8"));
            EngineHost.RunUntil(() => answers.Count == 2, 60);
            Assert.Contains("Chengdu", answers);
            Assert.Contains(answers, a => a.StartsWith("{\"address\":\"CN|5.6.7.8\""));

            // The listener is started but never accepts, so the request gets no answer.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            LocationIPManager.GETADDRESSURL = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/?ip={0}";
            EngineHost.webWaitMilliseconds = 0;
            location.StartCoroutine(location.GetCityForIP("1.1.1.1", s => answers.Add(s)));
            // With no answer, the callback gets "" after 300 frames, five seconds at 60 per
            // second: nothing by frame 299, the empty string by frame 302.
            EngineHost.Frames(299);
            Assert.Equal(2, answers.Count);
            EngineHost.Frames(3);
            Assert.Equal("", answers[2]);
            silent.Stop();
            server.Stop();
        }
    }
}
