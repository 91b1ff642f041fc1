using System;
using System.IO;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// A fresh engine and game for each test: the bundles built as the player builds them, the
    /// paths set, the game's singletons dropped.
    /// </summary>
    public static class World
    {
        static string _streaming;

        public static string Root
        {
            get { return Program.FindRoot(); }
        }

        public static string Temp()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Resets the engine and the game's static state, with bundles in streaming assets and the
        /// given persistent folder, or an empty one.
        /// </summary>
        public static void Reset(string persistent = null)
        {
            EngineHost.Reset();
            foreach (var t in new[] { typeof(Assets.Common.Scheduler), typeof(ResourceManager), typeof(TelleTix.APKUpdateSystem), typeof(TelleTix.ReleaseFileSystem), typeof(TelleTix.HotUpdateSystem), typeof(HttpManager) })
                Drop(typeof(Singleton<>).MakeGenericType(t), "_instance");
            if (_streaming == null)
            {
                _streaming = Temp();
                BundleBuilder.Build(Path.Combine(Root, "src"), _streaming);
            }
            Application.streamingAssetsPath = _streaming;
            Application.persistentDataPath = persistent ?? Temp();
        }

        static void Drop(Type type, string field)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        /// <summary>
        /// The scene as the player builds it, after the first frame (Main has started).
        /// </summary>
        public static Main Start(string persistent = null)
        {
            Reset(persistent);
            Program.BuildScene();
            EngineHost.Frame();
            return Main.Instance;
        }

        /// <summary>
        /// A resource server on 127.0.0.1 over bundles built from src, or from a copy of src that
        /// change has edited, with a version file of the given app version; DLCURL points at it.
        /// </summary>
        public static ResServer.StaticFileServer Serve(int apkVersion, Action<string> change = null)
        {
            string folder;
            return Serve(apkVersion, out folder, change);
        }

        public static ResServer.StaticFileServer Serve(int apkVersion, out string folder, Action<string> change = null)
        {
            string src = Path.Combine(Root, "src");
            folder = Temp();
            if (change != null)
            {
                string copy = Temp();
                foreach (var dir in new[] { "Lua", "Res" })
                    foreach (var file in Directory.GetFiles(Path.Combine(src, dir), "*", SearchOption.AllDirectories))
                    {
                        string to = Path.Combine(copy, Path.GetRelativePath(src, file));
                        Directory.CreateDirectory(Path.GetDirectoryName(to));
                        File.Copy(file, to);
                    }
                change(copy);
                src = copy;
            }
            BundleBuilder.Build(src, folder);
            var server = new ResServer.StaticFileServer(folder);
            GlobalConst.DLCURL = server.Start();
            BundleBuilder.WriteVersion(folder, apkVersion, GlobalConst.DLCURL + "game.apk", 0);
            return server;
        }

        /// <summary>
        /// An HTTP server on 127.0.0.1 answering each request with what respond gives, 404 for null.
        /// </summary>
        public static System.Net.HttpListener Http(Func<System.Net.HttpListenerRequest, byte[]> respond, out string url)
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var http = new System.Net.HttpListener();
            http.Prefixes.Add(url);
            http.Start();
            new System.Threading.Thread(() =>
            {
                // A test that stops the server while it answers ends the thread, not the run.
                while (http.IsListening)
                {
                    try
                    {
                        System.Net.HttpListenerContext ctx = http.GetContext();
                        byte[] body = respond(ctx.Request);
                        if (body != null) ctx.Response.OutputStream.Write(body, 0, body.Length);
                        else ctx.Response.StatusCode = 404;
                        ctx.Response.Close();
                    }
                    catch (Exception) { return; }
                }
            }) { IsBackground = true }.Start();
            return http;
        }

        /// <summary>
        /// Runs a test script through LuaManager, read from a bundle "lua_test" as "Test/&lt;name&gt;".
        /// </summary>
        public static void RunLua(string name, string code)
        {
            string path = Path.Combine(Temp(), "lua_test.ab");
            using (var zip = System.IO.Compression.ZipFile.Open(path, System.IO.Compression.ZipArchiveMode.Create))
                using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                    writer.Write(code);
            LuaInterface.LuaFileUtils.Instance.AddSearchBundle("lua_test", AssetBundle.LoadFromFile(path));
            LuaFramework.LuaManager.Instance.DoFile("Test/" + name);
        }

        /// <summary>
        /// What the code writes to the console while the action runs.
        /// </summary>
        public static string Output(Action action)
        {
            var old = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(old);
            }
            return writer.ToString();
        }
    }
}
