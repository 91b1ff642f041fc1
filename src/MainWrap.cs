/*
 * Exposes Main to Lua through tolua: an EnterMainState method, __tostring, and a read-only
 * Instance.
 */
using System;
using LuaInterface;

public class MainWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Main), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("EnterMainState", EnterMainState);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// No setter is given, so Lua cannot assign Instance.
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnterMainState(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument, the Main object, as in obj:EnterMainState().
			ToLua.CheckArgsCount(L, 1);
			Main obj = (Main)ToLua.CheckObject<Main>(L, 1);
			obj.EnterMainState();
			// Zero values are returned to Lua.
			result = 0;
		}
		catch (Exception e)
		{
			// A C# exception becomes a Lua error.
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		int result;
		try
		{
			ToLua.PushObject(L, Main.Instance);
			// One value is pushed: the current Main.Instance.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
}
