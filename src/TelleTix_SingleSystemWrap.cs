/*
 * Generic tolua callbacks shared by the SingleSystem wraps; each is instantiated with a concrete T
 * at registration, as Init<APKUpdateSystem>, so one body serves every system.
 */
using System;
using LuaInterface;
using TelleTix;

/// <summary>
/// The members every SingleSystem wrap registers: Init and the static Instance.
/// </summary>
public static class TelleTix_SingleSystemWrap
{
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Init<T>(IntPtr L) where T : SingleSystem<T>, new()
	{
		int result;
		try
		{
			// Takes the instance and two functions, success then error, and pushes Init's bool as
			// its single result.
			ToLua.CheckArgsCount(L, 3);
			T obj = (T)ToLua.CheckObject<T>(L, 1);
			Action vSuccessCall = (Action)ToLua.CheckDelegate<Action>(L, 2);
			Action vError = (Action)ToLua.CheckDelegate<Action>(L, 3);
			bool o = obj.Init(vSuccessCall, vError);
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Instance<T>(IntPtr L) where T : SingleSystem<T>, new()
	{
		int result;
		try
		{
			// The Lua stack is not read; the shared instance is pushed as the one result.
			ToLua.PushObject(L, SingleSystem<T>.Instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
}
