// Replacement for the asset-bundle system's data types (ABSystem): the dependency file is text, one
// bundle a line: its full name, the MD5 of the bundle file, then the bundles it depends on, separated
// by white space. AssetBundleInfo is a loaded bundle as the resource manager keeps it.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ABSystem
{
    public class AssetBundleData
    {
        public string fullName;
        public string shortName;
        public string hash;
        public string[] dependencies;
    }

    public class AssetBundleDataReader
    {
        public Dictionary<string, AssetBundleData> infoMap = new Dictionary<string, AssetBundleData>();

        public virtual void Read(Stream fs)
        {
            var reader = new StreamReader(fs);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2) continue;
                var data = new AssetBundleData
                {
                    fullName = parts[0],
                    shortName = Path.GetFileNameWithoutExtension(parts[0]),
                    hash = parts[1],
                    dependencies = parts[2..]
                };
                infoMap[data.fullName] = data;
            }
        }

        public AssetBundleData GetAssetBundleInfo(string fullName)
        {
            AssetBundleData data;
            return fullName != null && infoMap.TryGetValue(fullName, out data) ? data : null;
        }
    }

    public class AssetBundleInfo
    {
        public string bundleName;
        public AssetBundle bundle;
        public AssetBundleData data;
        /// <summary>Kept bundles stay loaded until they are removed by name.</summary>
        public bool isKeep;
    }
}
