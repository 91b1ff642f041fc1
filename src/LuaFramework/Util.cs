/*
 * Static helpers for Lua and file access. They call Lua functions, read and copy files, and start
 * downloads through DownLoadManager.
 */
using System;
using System.IO;
using Assets.Common;

namespace LuaFramework
{
    public class Util
    {
        /// <summary>
        /// Calls module.func in Lua.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            // The name is joined as "module.func". When that function is missing, CallFunction
            // logs it and returns null.
            return MonoSingleton<LuaManager>.Instance.CallFunction(module + "." + func, args);
        }

        /// <summary>
        /// The file's bytes, or null when it is not there.
        /// </summary>
        public static byte[] ReadAllByte(string path)
        {
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public static void CopyFile(string src, string dst)
        {
            // The target folder is created first, and an existing file there is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(dst));
            File.Copy(src, dst, true);
        }

        public static void StartDownLoadServerURLFiles(string[] files, DownLoadManager.DownLoadProgress progress, DownLoadManager.DownLoadSizeProgress sizeProgress, Action onEnd, Action onError)
        {
            // Returns before any file is fetched; the callbacks report later.
            MonoSingleton<DownLoadManager>.Instance.DownLoadFiles(files, progress, sizeProgress, onEnd, onError);
        }
    }
}
