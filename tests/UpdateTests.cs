/*
 * Runs the update pipeline against a local server from `World.Serve` and inspects the log, the DLC
 * folder and the server's request list. The tests cover releasing the bundled files, hot updates
 * that fetch only changed bundles, the out-of-date APK path, skipping paths outside the DLC folder
 * and init calls against an unreachable server. They also cover `VersionData` parsing, images
 * found in the DLC folder before streaming assets, bundle unloading with kept bundles and
 * dependencies, and `ResourceManager` through the Lua binding.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Assets.Common;
using LuaInterface;
using Player;
using TelleTix;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UpdateTests
    {
        static string Dlc(string name) { return Path.Combine(AssetPathResolver.GetBundleDLCPath(), name); }

        static string RunToMainState(string persistent = null)
        {
            return World.Output(() =>
            {
                World.Start(persistent);
                // Gives the boot up to 600 frames to reach `MainState`. The log of the whole run
                // is returned.
                Assert.True(EngineHost.RunUntil(() => Main.Instance.CurState is MainState, 600));
            });
        }

        [Fact]
        public void UpdateVersionReleasesHotUpdatesAndCallsMainInMainState()
        {
            using (var server = World.Serve(GlobalConst.APKVersion))
            {
                string output = RunToMainState();

                Assert.Contains("Main.lua Main", output);
                // The release of bundled files comes before the hot update in the log.
                Assert.True(output.IndexOf("Main.lua release") < output.IndexOf("Main.lua hot update"), output);
                Assert.Contains("ResourceManager Initialize " + Dlc(AssetPathResolver.DependFileName), output);
                // The released Lua bundle is byte-identical to the one in streaming assets, and
                // the server served no bundles.
                Assert.Equal(BundleBuilder.Md5(Path.Combine(Application.streamingAssetsPath, "lua/lua.ab")), BundleBuilder.Md5(Dlc("lua/lua.ab")));
                Assert.DoesNotContain(server.requests, r => r.EndsWith(".ab"));
            }
        }

        [Fact]
        public void AppOutOfDateOpensTheApkUrlAndStops()
        {
            using (var server = World.Serve(GlobalConst.APKVersion + 1))
            {
                World.Start();
                // A server version one above the app's leads to opening the APK URL, with the
                // state left as `InitState` and no DLC folder created.
                Assert.True(EngineHost.RunUntil(() => Application.openedURL != null, 300));

                Assert.Equal(GlobalConst.DLCURL + "game.apk", Application.openedURL);
                Assert.IsType<InitState>(Main.Instance.CurState);
                Assert.False(Directory.Exists(AssetPathResolver.GetBundleDLCPath()));
            }
        }

        [Fact]
        public void HotUpdateDownloadsOnlyTheChangedBundle()
        {
            // Changing the served source of `Main.lua` changes only the Lua bundle on the server.
            using (var server = World.Serve(GlobalConst.APKVersion, src => File.AppendAllText(Path.Combine(src, "Lua", "Main.lua"), "\nprint('served Main.lua')\n")))
            {
                string output = RunToMainState();

                Assert.Equal(new[] { "lua/lua.ab" }, server.requests.Where(r => r.EndsWith(".ab")));
                Assert.Contains("served Main.lua", output);

                // Restarting on the same persistent folder still runs the downloaded `Main.lua`
                // after entering `MainState`.
                output = RunToMainState(Application.persistentDataPath);
                Assert.Contains("served Main.lua", output.Substring(output.IndexOf("Main.lua enter MainState")));
            }
        }

        [Fact]
        public void HotUpdateSkipsEntriesOutsideTheDlcFolder()
        {
            string folder;
            using (var server = World.Serve(GlobalConst.APKVersion, out folder))
            {
                // The added dependency line names a path that climbs out of the DLC folder. It
                // must be logged and never requested.
                File.AppendAllText(Path.Combine(folder, AssetPathResolver.DependFileName), "../outside.ab 0123\n");

                string output = RunToMainState();

                Assert.Contains("Skip download file outside dlc path : ../outside.ab", output);
                Assert.DoesNotContain(server.requests, r => r.Contains("outside"));
            }
        }

        [Fact]
        public void UnreachableServerFailsTheApkCheckAndASecondInitLeavesTheRunningOneAlone()
        {
            World.Reset();
            // Port 1 on localhost refuses connections, so each request fails.
            GlobalConst.DLCURL = "http://127.0.0.1:1/";
            int success = 0, error = 0, refused = 0;

            foreach (var init in new Func<Action, Action, bool>[] { ReleaseFileSystem.Instance.Init, HotUpdateSystem.Instance.Init, APKUpdateSystem.Instance.Init })
            {
                Assert.True(init(() => success++, () => error++));
                // A second init while the first is running returns false. With three systems, this
                // counts 3 refusals.
                Assert.False(init(() => success++, () => refused++));
            }
            Assert.Equal(0, error);
            EngineHost.RunUntil(() => error > 0, 300);

            Assert.Equal(0, success);
            // No success, and a single error in total from the running inits.
            Assert.Equal(1, error);
            Assert.Equal(3, refused);
        }

        [Fact]
        public void VersionFileGivesThreeValuesAndAMalformedOneThrows()
        {
            string dir = World.Temp(), good = Path.Combine(dir, "good.txt"), bad = Path.Combine(dir, "bad.txt");
            // The blank line is skipped. The expected url shows the value is not everything after
            // the first "=".
            File.WriteAllText(good, "version=12\r\nurl=http://127.0.0.1/a=b.apk\r\n\nsize=300\r\n");
            File.WriteAllText(bad, "version=12\nurl=x\n");

            var data = new VersionData(new WWW(good));

            Assert.Equal(12u, data.apkVersion);
            Assert.Equal("b.apk", data.apkURL);
            Assert.Equal(300ul, data.apkSize);
            // A file without a size line throws `IndexOutOfRangeException`.
            Assert.Throws<IndexOutOfRangeException>(() => new VersionData(new WWW(bad)));
        }

        [Fact]
        public void ImageIsTakenFromTheDlcFolderBeforeStreamingAssets()
        {
            World.Reset();
            Texture texture = null;
            ResourceManager.Instance.Initialize(null);
            ResourceManager.Instance.RequestImage("ZXing", null, t => texture = t, false);
            // With no DLC copy, the image comes from streaming assets, 512 wide.
            Assert.Equal(512, texture.width);

            var small = new JPGEncoder(new Texture2D(64, 32), 90);
            small.doEncoding();
            Directory.CreateDirectory(Path.GetDirectoryName(Dlc("image/zxing.ab")));
            using (var zip = ZipFile.Open(Dlc("image/zxing.ab"), ZipArchiveMode.Create))
                using (var s = zip.CreateEntry("ZXing.jpg").Open())
                    s.Write(small.GetBytes());
            ResourceManager.Instance.Uninitialize();
            // After the 64×32 copy is written to the DLC folder and the manager is reinitialized,
            // that copy is used instead.
            ResourceManager.Instance.Initialize(null);
            ResourceManager.Instance.RequestImage("ZXing", null, t => texture = t, false);

            Assert.Equal(64, texture.width);
        }

        [Fact]
        public void UnusedBundlesUnloadWhileKeptOnesStayUntilForced()
        {
            World.Reset();
            var rm = ResourceManager.Instance;
            Directory.CreateDirectory(AssetPathResolver.GetBundleDLCPath());
            // Declares that the sound bundle depends on the image bundle.
            File.WriteAllText(Dlc(AssetPathResolver.DependFileName), "sound/btn_click.ab 0 image/zxing.ab\n");
            rm.Initialize(null);
            rm.RequestImage("ZXing", null, null, false);

            rm.UnloadUnusedBundle(false);
            // An image requested without keeping is unloaded by `UnloadUnusedBundle(false)`.
            Assert.Null(rm.GetBundleInfo("image/zxing.ab"));
            rm.RequestSound("btn_click", null, null, false);
            rm.RequestSound("btn_click", null, null, true);
            rm.UnloadUnusedBundle(false);
            // Requesting the sound with keep also loads its dependency as kept, so it survives the
            // unload.
            Assert.True(rm.GetBundleInfo("image/zxing.ab").isKeep);
            rm.RemoveBundle("sound/btn_click.ab", false);
            // Removing a kept bundle without force leaves it. Forcing removes it.
            Assert.NotNull(rm.GetBundleInfo("sound/btn_click.ab"));
            rm.RemoveBundle("sound/btn_click.ab", true);
            Assert.Null(rm.GetBundleInfo("sound/btn_click.ab"));
        }

        [Fact]
        public void LuaRequestsResourcesThroughTheWrap()
        {
            World.Reset();
            using (var lua = new LuaState())
            {
                LuaBinder.Bind(lua);
                lua.DoString(@"
                    rm = ResourceManager.Instance
                    rm:Initialize(function() end)
                    rm:RequestImage('ZXing', nil, function(t) image = t end)
                    kept = rm:GetBundleInfo('image/zxing.ab')
                    ok, err = pcall(rm.RequestImage, rm, 'ZXing')");
                // Reads the Lua globals back through a compiled chunk.
                object[] r = ((LuaFunction)lua.Call("load", "return image, kept, err, rm")[0]).Call();

                Assert.Equal(512, ((Texture2D)r[0]).width);
                Assert.False(((ABSystem.AssetBundleInfo)r[1]).isKeep);
                // A call missing arguments fails with the wrap's error text, which `pcall`
                // returns.
                Assert.Equal("invalid arguments to method: ResourceManager.RequestImage", r[2]);
                Assert.Same(ResourceManager.Instance, r[3]);
            }
        }
    }
}
