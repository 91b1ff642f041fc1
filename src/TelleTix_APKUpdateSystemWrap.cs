/*
 * Registers APKUpdateSystem with tolua under its SingleSystem base. Init and Instance come from
 * the generic TelleTix_SingleSystemWrap, and this file adds StartUpdateApk and the _needDown
 * field. Each callback reads its arguments from the Lua stack, turns a thrown exception into a Lua
 * error with toluaL_exception, and returns how many values it pushed.
 */
using System;
using LuaInterface;
using TelleTix;

public class TelleTix_APKUpdateSystemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(APKUpdateSystem), typeof(SingleSystem<APKUpdateSystem>), null);
		L.RegFunction("Init", TelleTix_SingleSystemWrap.Init<APKUpdateSystem>);
		L.RegFunction("StartUpdateApk", StartUpdateApk);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Instance", TelleTix_SingleSystemWrap.get_Instance<APKUpdateSystem>, null);
		L.RegVar("_needDown", get__needDown, set__needDown);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartUpdateApk(IntPtr L)
	{
		int result;
		try
		{
			// The only argument is the instance, as passed by a colon call such as
			// obj:StartUpdateApk().
			ToLua.CheckArgsCount(L, 1);
			APKUpdateSystem obj = (APKUpdateSystem)ToLua.CheckObject<APKUpdateSystem>(L, 1);
			obj.StartUpdateApk();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__needDown(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// ToObject does no type check; the cast throws for a wrong or nil first argument, and
			// obj then feeds the error message.
			obj = ToLua.ToObject(L, 1);
			APKUpdateSystem aPKUpdateSystem = (APKUpdateSystem)obj;
			ToLua.Push(L, aPKUpdateSystem._needDown);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index _needDown on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__needDown(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			APKUpdateSystem aPKUpdateSystem = (APKUpdateSystem)obj;
			aPKUpdateSystem._needDown = (Action)ToLua.CheckDelegate<Action>(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index _needDown on a nil value");
		}
		return result;
	}
}
