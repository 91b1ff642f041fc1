using System;
using System.IO;

namespace Assets.Common
{
    public class FileUtil
    {
        /// <summary>
        /// Writes the file, creating its folder; false when it cannot be written.
        /// </summary>
        public static bool WriteFile(string path, byte[] bytes)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, bytes);
                return true;
            }
            catch (Exception e)
            {
                MDebug.LogError("FileUtil", path + " : " + e.Message);
                return false;
            }
        }
    }
}
