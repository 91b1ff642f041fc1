using System;
using Assets.Common;
using LuaInterface;
using TelleTix;

public class TelleTix_HotUpdateSystemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(HotUpdateSystem), typeof(SingleSystem<HotUpdateSystem>), null);
		L.RegFunction("Init", Init);
		L.RegFunction("StartHotUpdate", StartHotUpdate);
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
			HotUpdateSystem obj = (HotUpdateSystem)ToLua.CheckObject<HotUpdateSystem>(L, 1);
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

	/// <summary>
	/// The file list may be nil, which keeps the filter of an earlier run.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartHotUpdate(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			HotUpdateSystem obj = (HotUpdateSystem)ToLua.CheckObject<HotUpdateSystem>(L, 1);
			string[] fileList = ToLua.CheckStringArray(L, 2);
			DownLoadManager.DownLoadProgress progress = (DownLoadManager.DownLoadProgress)ToLua.CheckDelegate<DownLoadManager.DownLoadProgress>(L, 3);
			DownLoadManager.DownLoadSizeProgress fileNumPro = (DownLoadManager.DownLoadSizeProgress)ToLua.CheckDelegate<DownLoadManager.DownLoadSizeProgress>(L, 4);
			obj.StartHotUpdate(fileList, progress, fileNumPro);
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
			ToLua.PushObject(L, HotUpdateSystem.Instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
}
