using ABSystem;
using LuaInterface;

namespace LuaFramework
{
    /// <summary>
    /// Owns the Lua state: the Lua bundles go to the loader, the wraps are registered, then files
    /// are run and functions called by name.
    /// </summary>
    public class LuaManager : MonoSingleton<LuaManager>
    {
        private LuaState lua;
        private LuaLoader loader;

        public void InitStart()
        {
            loader = new LuaLoader();
            lua = new LuaState();
            LuaBinder.Bind(lua);
            AssetBundleDataReader reader = ResourceManager.Instance.DepInfoReader;
            if (reader != null)
            {
                foreach (var info in reader.infoMap.Values)
                {
                    if (!info.fullName.StartsWith("lua/"))
                        continue;
                    string fullName = info.fullName;
                    MDebug.Log("LuaManager AddBundle " + fullName);
                    ResourceManager.Instance.RequestLua(info.shortName, (bundle) => { loader.AddBundle(fullName, bundle); }, true);
                }
            }
            lua.Start();
        }

        public void DoFile(string filename)
        {
            MDebug.Log("LuaManager DoFile " + filename);
            lua.DoFile(filename);
        }

        /// <summary>
        /// Calls a global or dotted function; a function that is not there is logged and gives null.
        /// </summary>
        public object[] CallFunction(string funcName, params object[] args)
        {
            LuaFunction func = lua != null ? lua.GetFunction(funcName) : null;
            if (func == null)
            {
                MDebug.LogError("LuaManager", "no Lua function " + funcName);
                return null;
            }
            using (func)
            {
                return func.Call(args);
            }
        }

        public void Close()
        {
            if (lua != null)
            {
                lua.Dispose();
                lua = null;
            }
            loader = null;
        }
    }
}
