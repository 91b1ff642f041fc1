using System;
using LuaInterface;

/// <summary>
/// ResourceManager's generic base, registered before ResourceManagerWrap so that
/// ResourceManager.Instance in Lua is the manager the game initializes.
/// </summary>
public class Singleton_ResourceManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Singleton<ResourceManager>), typeof(System.Object), "Singleton_ResourceManager");
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		int result;
		try
		{
			ToLua.PushObject(L, Singleton<ResourceManager>.Instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
}
