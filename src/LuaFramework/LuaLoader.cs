/*
 * Lua file loader whose zip mode follows GlobalConst.Lua_AB_MODE and which registers asset bundles
 * under normalized lower-case names.
 */
using System;
using System.IO;

using LuaInterface;

using UnityEngine;
namespace LuaFramework {
    public class LuaLoader : LuaFileUtils {
        public LuaLoader() {
            instance = this;
            beZip = GlobalConst.Lua_AB_MODE;
        }

        /// <summary>  
        /// 添加打进Lua AB包中的Lua文件  
        /// </summary>
        public void AddBundle(string fileName, AssetBundle bundle) {
            if (bundle != null) {
                // Strips the folder and the ".ab" suffix, e.g. "Lua/Lua_System.ab" becomes
                // "lua_system" after ToLower.
                string name = Path.GetFileName(fileName);
                name = name.Replace(".ab","");
                AddSearchBundle(name.ToLower(), bundle);
            }
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        public override byte[] ReadFile(string fileName) {
            // Reading defers entirely to the base loader.
            return base.ReadFile(fileName);
        }
    }
}
