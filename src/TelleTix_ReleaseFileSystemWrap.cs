using System;
using Assets.Common;
using LuaInterface;
using TelleTix;

public class TelleTix_ReleaseFileSystemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ReleaseFileSystem), typeof(SingleSystem<ReleaseFileSystem>), null);
		L.RegFunction("Init", Init);
		L.RegFunction("StarReleaseFileSystem", StarReleaseFileSystem);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ReleaseFileSystem obj = (ReleaseFileSystem)ToLua.CheckObject<ReleaseFileSystem>(L, 1);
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
	private static int StarReleaseFileSystem(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ReleaseFileSystem obj = (ReleaseFileSystem)ToLua.CheckObject<ReleaseFileSystem>(L, 1);
			DownLoadManager.DownLoadProgress progress = (DownLoadManager.DownLoadProgress)ToLua.CheckDelegate<DownLoadManager.DownLoadProgress>(L, 2);
			obj.StarReleaseFileSystem(progress);
			result = 0;
		}
		catch (Exception e)
		{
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
			ToLua.PushObject(L, ReleaseFileSystem.Instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
}
