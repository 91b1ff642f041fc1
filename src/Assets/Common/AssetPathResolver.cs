using UnityEngine;

namespace Assets.Common
{
    /// <summary>
    /// Where bundles, the version file and the dependency file are found.
    /// </summary>
    public class AssetPathResolver
    {
        public const string VersionFile = "version.txt";
        public const string DependFileName = "depend.txt";

        /// <summary>
        /// The resource server's address from GlobalConst.DLCURL, ending in '/'.
        /// </summary>
        public static string ResServerURL
        {
            get { return GlobalConst.DLCURL.EndsWith("/") ? GlobalConst.DLCURL : GlobalConst.DLCURL + "/"; }
        }

        /// <summary>
        /// The folder that released and downloaded bundles go to, ending in '/'.
        /// </summary>
        public static string GetBundleDLCPath()
        {
            return Application.persistentDataPath + "/DLC/";
        }

        /// <summary>
        /// The packaged bundles' folder, ending in '/': a path for file access, else a URL.
        /// </summary>
        public static string GetStreamPath(bool isLocalPath)
        {
            string path = Application.streamingAssetsPath + "/";
            return isLocalPath ? path : "file://" + path;
        }
    }
}
