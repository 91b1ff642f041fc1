/*
 * Packs the source tree into zip bundles and records their hashes. Build first maps each bundle
 * name to its source files in a SortedDictionary, then writes every bundle, then the dependency
 * file, whose lines are "name md5" in ordinal name order. For example, "lua/lua.ab" comes before
 * "lua/lua_ui.ab" because '.' sorts below '_'. WriteVersion is separate: it writes the version
 * file and needs no bundles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using Assets.Common;

namespace Player
{
    /// <summary>
    /// The engine's build step: src/Lua's top-level files become lua/lua.ab and each subfolder
    /// lua/lua_&lt;folder&gt;.ab; each src/Res/&lt;folder&gt;/&lt;Asset&gt;.&lt;ext&gt; becomes &lt;folder&gt;/&lt;asset&gt;.ab.
    /// The dependency file lists each bundle with its MD5.
    /// </summary>
    public static class BundleBuilder
    {
        /// <summary>
        /// A fixed time for every zip entry, so the entry times do not depend on when the sources
        /// were built or changed.
        /// </summary>
        static readonly DateTimeOffset Stamp = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);

        public static void Build(string srcRoot, string outDir)
        {
            // Ordinal keys keep the dependency file's order the same on any machine or culture.
            var bundles = new SortedDictionary<string, string[]>(StringComparer.Ordinal);
            string lua = Path.Combine(srcRoot, "Lua");
            // Only the files directly in src/Lua go here; each subfolder gets its own bundle
            // below.
            bundles["lua/lua.ab"] = Directory.GetFiles(lua);
            foreach (var dir in Directory.GetDirectories(lua))
                bundles["lua/lua_" + Path.GetFileName(dir).ToLowerInvariant() + ".ab"] = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
            foreach (var dir in Directory.GetDirectories(Path.Combine(srcRoot, "Res")))
                foreach (var file in Directory.GetFiles(dir))
                    bundles[Path.GetFileName(dir) + "/" + Path.GetFileNameWithoutExtension(file).ToLowerInvariant() + ".ab"] = new[] { file };
            var lines = new List<string>();
            foreach (var bundle in bundles)
            {
                string path = Path.Combine(outDir, bundle.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // Writing to a .tmp file and moving it afterwards leaves the previous bundle in
                // place if packing fails partway.
                using (var zip = ZipFile.Open(path + ".tmp", ZipArchiveMode.Create))
                    foreach (var file in bundle.Value.OrderBy(f => f, StringComparer.Ordinal))
                    {
                        var entry = zip.CreateEntry(Path.GetFileName(file));
                        entry.LastWriteTime = Stamp;
                        using (var s = entry.Open()) s.Write(File.ReadAllBytes(file));
                    }
                // The move overwrites an existing bundle of the same name.
                File.Move(path + ".tmp", path, true);
                // The hash is taken from the finished file on disk.
                lines.Add(bundle.Key + " " + Md5(path));
            }
            // Written only after every bundle exists, so each listed hash belongs to a file
            // already in outDir.
            File.WriteAllLines(Path.Combine(outDir, AssetPathResolver.DependFileName), lines);
        }

        public static string Md5(string path)
        {
            using (var md5 = MD5.Create())
                return Convert.ToHexString(md5.ComputeHash(File.ReadAllBytes(path))).ToLowerInvariant();
        }

        /// <summary>
        /// The version file: version, url and size, one key=value a line.
        /// </summary>
        public static void WriteVersion(string dir, int apkVersion, string apkUrl, long apkSize)
        {
            // The folder is created first, so WriteVersion works on a fresh output folder.
            Directory.CreateDirectory(dir);
            // Lines end in "\n" on every platform; for example, version 3 and size 0 give
            // "version=3", the url line, then "size=0".
            File.WriteAllText(Path.Combine(dir, AssetPathResolver.VersionFile),
                "version=" + apkVersion + "\nurl=" + apkUrl + "\nsize=" + apkSize + "\n");
        }
    }
}
