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
            get
            {
                for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                    if (Directory.Exists(Path.Combine(dir.FullName, "src", "Lua")))
                        return dir.FullName;
                throw new DirectoryNotFoundException("src/Lua");
            }
        }

        public static string Temp()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Resets the engine and the game's static state, with bundles in streaming assets and an
        /// empty persistent folder.
        /// </summary>
        public static void Reset()
        {
            EngineHost.Reset();
            Drop(typeof(Assets.Common.Scheduler), "_instance");
            Drop(typeof(Singleton<ResourceManager>), "_instance");
            if (_streaming == null)
            {
                _streaming = Temp();
                BundleBuilder.Build(Path.Combine(Root, "src"), _streaming);
            }
            Application.streamingAssetsPath = _streaming;
            Application.persistentDataPath = Temp();
            GlobalConst.DLCURL = string.Empty;
        }

        static void Drop(Type type, string field)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        /// <summary>
        /// The scene as the player builds it, after the first frame (Main has started).
        /// </summary>
        public static Main Start()
        {
            Reset();
            Program.BuildScene();
            EngineHost.Frame();
            return Main.Instance;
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
