using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ResServer;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
    /// <summary>
    /// The start: does the engine's part (build the bundles, set the paths, serve the resources on
    /// 127.0.0.1, build the scene that Main looks up) and runs frames in real time until the game
    /// quits or the given number of seconds has passed.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            double seconds = args.Length > 0 ? double.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : double.MaxValue;
            string root = FindRoot();
            string work = Path.Combine(root, "player", "run");
            string streaming = Path.Combine(work, "StreamingAssets"), server = Path.Combine(work, "Server");
            BundleBuilder.Build(Path.Combine(root, "src"), streaming);
            BundleBuilder.Build(Path.Combine(root, "src"), server);
            Application.streamingAssetsPath = streaming;
            Application.persistentDataPath = Path.Combine(work, "Persistent");
            Application.dataPath = work;
            Directory.CreateDirectory(Application.persistentDataPath);

            using (var res = new StaticFileServer(server))
            {
                GlobalConst.DLCURL = res.Start();
                BundleBuilder.WriteVersion(server, GlobalConst.APKVersion, GlobalConst.DLCURL + "game.apk", 0);
                Console.WriteLine("Resource server at " + GlobalConst.DLCURL);
                BuildScene();
                var clock = Stopwatch.StartNew();
                while (!EngineHost.quitRequested && Time.time < seconds)
                {
                    EngineHost.Frame();
                    int ahead = (int)(Time.time * 1000 - clock.ElapsedMilliseconds);
                    if (ahead > 0)
                        Thread.Sleep(ahead);
                }
                EngineHost.Quit();
            }
            return 0;
        }

        /// <summary>
        /// The scene objects Main looks up, and the object that carries Main.
        /// </summary>
        public static void BuildScene()
        {
            new GameObject("UIRoot");
            new GameObject("EventSystem", typeof(EventSystem));
            new GameObject("MainCamera", typeof(Camera)).tag = "MainCamera";
            new GameObject("Main", typeof(global::Main));
        }

        /// <summary>
        /// The checkout's root: the first folder up from the program that holds src/Lua.
        /// </summary>
        public static string FindRoot()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "src", "Lua")))
                    return dir.FullName;
            return Directory.GetCurrentDirectory();
        }
    }
}
