/*
 * Registers ReleaseFileSystem with tolua like the other SingleSystem wraps, and adds
 * StarReleaseFileSystem, which starts the release with one progress callback from Lua.
 */
using System;
using Assets.Common;
using LuaInterface;
using TelleTix;

public class TelleTix_ReleaseFileSystemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ReleaseFileSystem), typeof(SingleSystem<ReleaseFileSystem>), null);
		L.RegFunction("Init", TelleTix_SingleSystemWrap.Init<ReleaseFileSystem>);
		L.RegFunction("StarReleaseFileSystem", StarReleaseFileSystem);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Instance", TelleTix_SingleSystemWrap.get_Instance<ReleaseFileSystem>, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StarReleaseFileSystem(IntPtr L)
	{
		int result;
		try
		{
			// Takes exactly two values: the instance and a function converted to
			// DownLoadManager.DownLoadProgress.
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
}
