/*
 * Registers HotUpdateSystem with tolua in the same shape as the other SingleSystem wraps, and adds
 * StartHotUpdate, which passes a file list and two download callbacks from Lua.
 */
using System;
using Assets.Common;
using LuaInterface;
using TelleTix;

public class TelleTix_HotUpdateSystemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(HotUpdateSystem), typeof(SingleSystem<HotUpdateSystem>), null);
		L.RegFunction("Init", TelleTix_SingleSystemWrap.Init<HotUpdateSystem>);
		L.RegFunction("StartHotUpdate", StartHotUpdate);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Instance", TelleTix_SingleSystemWrap.get_Instance<HotUpdateSystem>, null);
		L.EndClass();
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
			// Takes exactly four values: the instance, the file list, then the progress and
			// size-progress functions, each converted to its DownLoadManager delegate type.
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
}
