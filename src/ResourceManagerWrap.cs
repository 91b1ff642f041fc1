/*
 * Exposes a ResourceManager object to Lua scripts through the ToLua binding layer. Register builds
 * the Lua-side class table and maps each Lua name to one of the static callbacks below, including
 * getters and setters for fields. Each callback reads its arguments from the Lua stack, forwards
 * them to the ResourceManager, pushes any result back, and returns how many values it pushed. For
 * instance members, stack slot 1 holds the ResourceManager receiver. Each callback catches
 * exceptions and raises them as Lua errors, so managed exceptions do not escape the callback.
 */
using System;
using System.Collections.Generic;
using ABSystem;
using LuaInterface;

public class ResourceManagerWrap
{
	/// <summary>
	/// BeginClass opens a class table for ResourceManager with Singleton&lt;ResourceManager&gt; as
	/// its base, so Lua lookups not found here can resolve through the base type's binding. Each
	/// RegFunction or RegVar only records a name-to-callback mapping, and nothing on the manager
	/// runs until Lua invokes one. EndClass closes the table, so every registration must sit
	/// between the two calls.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ResourceManager), typeof(Singleton<ResourceManager>), null);
		L.RegFunction("Initialize", Initialize);
		L.RegFunction("ReleaseStateRes", ReleaseStateRes);
		L.RegFunction("LoadPreAssets", LoadPreAssets);
		L.RegFunction("LoadAndInstantiateObject", LoadAndInstantiateObject);
		L.RegFunction("LoadObjects", LoadObjects);
		L.RegFunction("RequireCachedGameObjectByName", RequireCachedGameObjectByName);
		L.RegFunction("FreeCachedGameObject", FreeCachedGameObject);
		L.RegFunction("LoadObject", LoadObject);
		L.RegFunction("LoadResource", LoadResource);
		L.RegFunction("RequestImage", RequestImage);
		L.RegFunction("RequestSound", RequestSound);
		L.RegFunction("RequestEffect", RequestEffect);
		L.RegFunction("RequestRole", RequestRole);
		L.RegFunction("RequestFont", RequestFont);
		L.RegFunction("RequestScene", RequestScene);
		L.RegFunction("RequestAloneRes", RequestAloneRes);
		L.RegFunction("RequestView", RequestView);
		L.RegFunction("RequestLua", RequestLua);
		L.RegFunction("RequestSprite", RequestSprite);
		L.RegFunction("GetBundleInfo", GetBundleInfo);
		L.RegFunction("UnloadUnusedBundle", UnloadUnusedBundle);
		L.RegFunction("RemoveBundle", RemoveBundle);
		L.RegFunction("RemoveBundles", RemoveBundles);
		L.RegFunction("Uninitialize", Uninitialize);
		// Lua creates instances with ResourceManager.New(), which routes to the constructor
		// callback below rather than to any singleton accessor.
		L.RegFunction("New", _CreateResourceManager);
		// Installs ToLua's generic formatter as the __tostring metamethod, so tostring(manager) in
		// Lua yields a readable string.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// RegVar pairs a getter with a setter, so Lua reads and assignments of the field are
		// routed through the matching get_ and set_ callbacks.
		L.RegVar("version", get_version, set_version);
		L.RegVar("_spriteCache", get__spriteCache, set__spriteCache);
		L.RegVar("onProgress", get_onProgress, set_onProgress);
		L.RegVar("onComplete", get_onComplete, set_onComplete);
		L.RegVar("aabbb", get_aabbb, set_aabbb);
		// Passing null as the setter leaves DepInfoReader and isCurrentLoading without any setter
		// for a Lua assignment to reach, making them read-only from Lua.
		L.RegVar("DepInfoReader", get_DepInfoReader, null);
		L.RegVar("isCurrentLoading", get_isCurrentLoading, null);
		// Registers a factory named after the delegate type, so Lua can build a
		// ResourceManager.LoadProgressHandler from a Lua function before assigning it to
		// onProgress.
		L.RegFunction("LoadProgressHandler", ResourceManager_LoadProgressHandler);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method so ahead-of-time platforms such as IL2CPP can
	/// hand it to the native Lua runtime as a function pointer; every callback in this class
	/// carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateResourceManager(IntPtr L)
	{
		int result;
		try
		{
			// Only the zero-argument form is accepted. For example, New(1) gives a count of 1,
			// which falls through to luaL_throw and raises a Lua error.
			int count = LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				ResourceManager obj = new ResourceManager();
				ToLua.PushObject(L, obj);
				// Returning 1 tells Lua that one value, the new manager, was left on the stack as
				// the call's result.
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ResourceManager.New");
			}
		}
		catch (Exception e)
		{
			// toluaL_exception converts the caught managed exception into a Lua error, so the
			// failure surfaces in the calling script instead of unwinding through native Lua
			// frames.
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Initialize(IntPtr L)
	{
		int result;
		try
		{
			// Exactly two slots are required: the receiver at 1 and the completion callback at 2.
			// Any other count raises a Lua error before the manager is touched.
			ToLua.CheckArgsCount(L, 2);
			ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			// CheckDelegate turns the Lua function in slot 2 into an Action that the manager can
			// store or invoke; a value of another kind raises a Lua error.
			Action onComplete = (Action)ToLua.CheckDelegate<Action>(L, 2);
			resourceManager.Initialize(onComplete);
			// Nothing is pushed, so the Lua call returns no values.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReleaseStateRes(IntPtr L)
	{
		int result;
		try
		{
			// Requires the receiver plus one argument; slot 2 must hold a string naming the state
			// whose resources are released.
			ToLua.CheckArgsCount(L, 2);
			ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			string stateName = ToLua.CheckString(L, 2);
			resourceManager.ReleaseStateRes(stateName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadPreAssets(IntPtr L)
	{
		int result;
		try
		{
			// Takes three slots: receiver, a list of names, and a completion callback, in that
			// order.
			ToLua.CheckArgsCount(L, 3);
			ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			// CheckStringArray converts the value at slot 2 into a string[], which is passed to
			// the manager together with the callback.
			string[] names = ToLua.CheckStringArray(L, 2);
			Action onComplete = (Action)ToLua.CheckDelegate<Action>(L, 3);
			resourceManager.LoadPreAssets(names, onComplete);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAndInstantiateObject(IntPtr L)
	{
		int result;
		try
		{
			// The overload is chosen by stack size. With 3 slots the call uses true for
			// isNeedCreateGroup, and with 4 slots it reads the flag from slot 4. For example,
			// manager:LoadAndInstantiateObject(map, cb) gives a count of 3 and therefore true. Any
			// other count raises a Lua error.
			int count = LuaDLL.lua_gettop(L);
			if (count == 3)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				// CheckObject verifies that slot 2 holds an object of type Dictionary<string,
				// int>; a value of another type raises a Lua error.
				Dictionary<string, int> objs = (Dictionary<string, int>)ToLua.CheckObject(L, 2, typeof(Dictionary<string, int>));
				Action onCompleted = (Action)ToLua.CheckDelegate<Action>(L, 3);
				resourceManager.LoadAndInstantiateObject(objs, onCompleted, true);
				result = 0;
			}
			else if (count == 4)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				Dictionary<string, int> objs = (Dictionary<string, int>)ToLua.CheckObject(L, 2, typeof(Dictionary<string, int>));
				Action onCompleted = (Action)ToLua.CheckDelegate<Action>(L, 3);
				// luaL_checkboolean requires an actual boolean in slot 4, so passing nil here is
				// an error rather than a false value.
				bool isNeedCreateGroup = LuaDLL.luaL_checkboolean(L, 4);
				resourceManager.LoadAndInstantiateObject(objs, onCompleted, isNeedCreateGroup);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.LoadAndInstantiateObject");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadObjects(IntPtr L)
	{
		int result;
		try
		{
			// Takes three slots: receiver, a names array, and a completion callback invoked
			// through the manager.
			ToLua.CheckArgsCount(L, 3);
			ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			string[] names = ToLua.CheckStringArray(L, 2);
			Action onCompleted = (Action)ToLua.CheckDelegate<Action>(L, 3);
			resourceManager.LoadObjects(names, onCompleted);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequireCachedGameObjectByName(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			// The name in slot 2 is passed unchanged to the manager's cache lookup.
			string name = ToLua.CheckString(L, 2);
			UnityEngine.GameObject o = resourceManager.RequireCachedGameObjectByName(name);
			// PushSealed pushes the GameObject using its fixed type, and returning 1 makes it the
			// Lua call's result.
			ToLua.PushSealed<UnityEngine.GameObject>(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FreeCachedGameObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			// Slot 2 must hold a UnityEngine.GameObject; CheckObject raises a Lua error for any
			// other type before the manager is called.
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			resourceManager.FreeCachedGameObject(gameObject);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadObject(IntPtr L)
	{
		int result;
		try
		{
			// Takes four slots: receiver, asset name, an owning UnityEngine.Object, and a callback
			// that receives the loaded object.
			ToLua.CheckArgsCount(L, 4);
			ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			string name = ToLua.CheckString(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 3);
			// The callback is typed Action<UnityEngine.Object>, so the Lua function receives
			// whatever object the manager hands it.
			Action<UnityEngine.Object> onLoaded = (Action<UnityEngine.Object>)ToLua.CheckDelegate<Action<UnityEngine.Object>>(L, 4);
			resourceManager.LoadObject(name, obj, onLoaded);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadResource(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			// Slot 2 names the resource, and the loaded object comes back as the return value.
			string name = ToLua.CheckString(L, 2);
			UnityEngine.Object obj = resourceManager.LoadResource(name);
			// Unlike the Request* calls, the result is pushed and returned directly rather than
			// handed to a callback; returning 1 makes it the Lua call's result.
			ToLua.Push(L, obj);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestImage(IntPtr L)
	{
		int result;
		try
		{
			// Four slots call RequestImage with false for isNeedKeepRefer, and five slots read the
			// flag from slot 5. For example, manager:RequestImage("icon", owner, cb) has a count
			// of 4 and passes false. Other counts raise a Lua error.
			int count = LuaDLL.lua_gettop(L);
			if (count == 4)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string assetName = ToLua.CheckString(L, 2);
				UnityEngine.Object assetOwner = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 3);
				// The callback is typed Action<UnityEngine.Texture>, so the Lua function is
				// invoked with a Texture.
				Action<UnityEngine.Texture> onResourceLoaded = (Action<UnityEngine.Texture>)ToLua.CheckDelegate<Action<UnityEngine.Texture>>(L, 4);
				resourceManager.RequestImage(assetName, assetOwner, onResourceLoaded, false);
				result = 0;
			}
			else if (count == 5)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string assetName = ToLua.CheckString(L, 2);
				UnityEngine.Object assetOwner = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 3);
				Action<UnityEngine.Texture> onResourceLoaded = (Action<UnityEngine.Texture>)ToLua.CheckDelegate<Action<UnityEngine.Texture>>(L, 4);
				bool isNeedKeepRefer = LuaDLL.luaL_checkboolean(L, 5);
				resourceManager.RequestImage(assetName, assetOwner, onResourceLoaded, isNeedKeepRefer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RequestImage");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestSound(IntPtr L)
	{
		int result;
		try
		{
			// This has the same shape as RequestImage, but when slot 5 is omitted the flag passed
			// is true, not false. A four-slot call therefore keeps the reference.
			int count = LuaDLL.lua_gettop(L);
			if (count == 4)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string assetName = ToLua.CheckString(L, 2);
				UnityEngine.Object assetOwner = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 3);
				Action<UnityEngine.AudioClip> onResourceLoaded = (Action<UnityEngine.AudioClip>)ToLua.CheckDelegate<Action<UnityEngine.AudioClip>>(L, 4);
				resourceManager.RequestSound(assetName, assetOwner, onResourceLoaded, true);
				result = 0;
			}
			else if (count == 5)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string assetName = ToLua.CheckString(L, 2);
				UnityEngine.Object assetOwner = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 3);
				Action<UnityEngine.AudioClip> onResourceLoaded = (Action<UnityEngine.AudioClip>)ToLua.CheckDelegate<Action<UnityEngine.AudioClip>>(L, 4);
				bool isNeedKeepRefer = LuaDLL.luaL_checkboolean(L, 5);
				resourceManager.RequestSound(assetName, assetOwner, onResourceLoaded, isNeedKeepRefer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RequestSound");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestEffect(IntPtr L)
	{
		int result;
		try
		{
			// There is no owner argument here, so the optional keep-reference flag sits at slot 4.
			// When that flag is omitted, false is passed.
			int count = LuaDLL.lua_gettop(L);
			if (count == 3)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string effectPath = ToLua.CheckString(L, 2);
				Action<UnityEngine.GameObject> onEffectLoaded = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
				resourceManager.RequestEffect(effectPath, onEffectLoaded, false);
				result = 0;
			}
			else if (count == 4)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string effectPath = ToLua.CheckString(L, 2);
				Action<UnityEngine.GameObject> onEffectLoaded = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
				bool isNeedKeepRefer = LuaDLL.luaL_checkboolean(L, 4);
				resourceManager.RequestEffect(effectPath, onEffectLoaded, isNeedKeepRefer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RequestEffect");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestRole(IntPtr L)
	{
		int result;
		try
		{
			// Three slots pass true for isNeedKeepRefer, and four slots read it from slot 4. The
			// default is the opposite of RequestEffect's, although the argument layout is the
			// same.
			int count = LuaDLL.lua_gettop(L);
			if (count == 3)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string rolePath = ToLua.CheckString(L, 2);
				Action<UnityEngine.GameObject> onRoleLoaded = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
				resourceManager.RequestRole(rolePath, onRoleLoaded, true);
				result = 0;
			}
			else if (count == 4)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string rolePath = ToLua.CheckString(L, 2);
				Action<UnityEngine.GameObject> onRoleLoaded = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
				bool isNeedKeepRefer = LuaDLL.luaL_checkboolean(L, 4);
				resourceManager.RequestRole(rolePath, onRoleLoaded, isNeedKeepRefer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RequestRole");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestFont(IntPtr L)
	{
		int result;
		try
		{
			// Uses the owner-taking layout of RequestImage. With four slots, false is passed for
			// isNeedKeepRefer; with five, the flag is read from slot 5.
			int count = LuaDLL.lua_gettop(L);
			if (count == 4)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string assetName = ToLua.CheckString(L, 2);
				UnityEngine.Object assetOwner = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 3);
				Action<UnityEngine.Font> onResourceLoaded = (Action<UnityEngine.Font>)ToLua.CheckDelegate<Action<UnityEngine.Font>>(L, 4);
				resourceManager.RequestFont(assetName, assetOwner, onResourceLoaded, false);
				result = 0;
			}
			else if (count == 5)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string assetName = ToLua.CheckString(L, 2);
				UnityEngine.Object assetOwner = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 3);
				Action<UnityEngine.Font> onResourceLoaded = (Action<UnityEngine.Font>)ToLua.CheckDelegate<Action<UnityEngine.Font>>(L, 4);
				bool isNeedKeepRefer = LuaDLL.luaL_checkboolean(L, 5);
				resourceManager.RequestFont(assetName, assetOwner, onResourceLoaded, isNeedKeepRefer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RequestFont");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestScene(IntPtr L)
	{
		int result;
		try
		{
			// With three slots the scene request passes true for isNeedKeepRefer; with a fourth
			// slot, that boolean is used instead.
			int count = LuaDLL.lua_gettop(L);
			if (count == 3)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string scenePath = ToLua.CheckString(L, 2);
				Action<UnityEngine.GameObject> onSceneLoaded = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
				resourceManager.RequestScene(scenePath, onSceneLoaded, true);
				result = 0;
			}
			else if (count == 4)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string scenePath = ToLua.CheckString(L, 2);
				Action<UnityEngine.GameObject> onSceneLoaded = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
				bool isNeedKeepRefer = LuaDLL.luaL_checkboolean(L, 4);
				resourceManager.RequestScene(scenePath, onSceneLoaded, isNeedKeepRefer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RequestScene");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestAloneRes(IntPtr L)
	{
		int result;
		try
		{
			// With three slots the request passes false for isNeedKeepRefer; with four slots the
			// boolean is taken from slot 4.
			int count = LuaDLL.lua_gettop(L);
			if (count == 3)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string resPath = ToLua.CheckString(L, 2);
				Action<UnityEngine.GameObject> onResLoaded = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
				resourceManager.RequestAloneRes(resPath, onResLoaded, false);
				result = 0;
			}
			else if (count == 4)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string resPath = ToLua.CheckString(L, 2);
				Action<UnityEngine.GameObject> onResLoaded = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
				bool isNeedKeepRefer = LuaDLL.luaL_checkboolean(L, 4);
				resourceManager.RequestAloneRes(resPath, onResLoaded, isNeedKeepRefer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RequestAloneRes");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestView(IntPtr L)
	{
		int result;
		try
		{
			// Follows the same three-or-four slot layout as RequestAloneRes, with false used when
			// the flag is omitted.
			int count = LuaDLL.lua_gettop(L);
			if (count == 3)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string viewPath = ToLua.CheckString(L, 2);
				Action<UnityEngine.GameObject> onViewLoaded = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
				resourceManager.RequestView(viewPath, onViewLoaded, false);
				result = 0;
			}
			else if (count == 4)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string viewPath = ToLua.CheckString(L, 2);
				Action<UnityEngine.GameObject> onViewLoaded = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
				bool isNeedKeepRefer = LuaDLL.luaL_checkboolean(L, 4);
				resourceManager.RequestView(viewPath, onViewLoaded, isNeedKeepRefer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RequestView");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestLua(IntPtr L)
	{
		int result;
		try
		{
			// The callback receives a UnityEngine.AssetBundle rather than a loaded asset. When
			// slot 4 is omitted, true is passed for isNeedKeepRefer.
			int count = LuaDLL.lua_gettop(L);
			if (count == 3)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string luaName = ToLua.CheckString(L, 2);
				Action<UnityEngine.AssetBundle> onBundleLoaded = (Action<UnityEngine.AssetBundle>)ToLua.CheckDelegate<Action<UnityEngine.AssetBundle>>(L, 3);
				resourceManager.RequestLua(luaName, onBundleLoaded, true);
				result = 0;
			}
			else if (count == 4)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string luaName = ToLua.CheckString(L, 2);
				Action<UnityEngine.AssetBundle> onBundleLoaded = (Action<UnityEngine.AssetBundle>)ToLua.CheckDelegate<Action<UnityEngine.AssetBundle>>(L, 3);
				bool isNeedKeepRefer = LuaDLL.luaL_checkboolean(L, 4);
				resourceManager.RequestLua(luaName, onBundleLoaded, isNeedKeepRefer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RequestLua");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestSprite(IntPtr L)
	{
		int result;
		try
		{
			// Uses the owner-taking layout with a Sprite callback. When slot 5 is omitted, true is
			// passed for isNeedKeepRefer, unlike RequestImage and RequestFont.
			int count = LuaDLL.lua_gettop(L);
			if (count == 4)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string assetName = ToLua.CheckString(L, 2);
				UnityEngine.Object assetOwner = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 3);
				Action<UnityEngine.Sprite> onResourceLoaded = (Action<UnityEngine.Sprite>)ToLua.CheckDelegate<Action<UnityEngine.Sprite>>(L, 4);
				resourceManager.RequestSprite(assetName, assetOwner, onResourceLoaded, true);
				result = 0;
			}
			else if (count == 5)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string assetName = ToLua.CheckString(L, 2);
				UnityEngine.Object assetOwner = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 3);
				Action<UnityEngine.Sprite> onResourceLoaded = (Action<UnityEngine.Sprite>)ToLua.CheckDelegate<Action<UnityEngine.Sprite>>(L, 4);
				bool isNeedKeepRefer = LuaDLL.luaL_checkboolean(L, 5);
				resourceManager.RequestSprite(assetName, assetOwner, onResourceLoaded, isNeedKeepRefer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RequestSprite");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetBundleInfo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			string bundleName = ToLua.CheckString(L, 2);
			// The bundle name from slot 2 is looked up by the manager.
			AssetBundleInfo bundleInfo = resourceManager.GetBundleInfo(bundleName);
			// PushObject pushes the AssetBundleInfo as a userdata, and returning 1 makes it the
			// call's result.
			ToLua.PushObject(L, bundleInfo);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnloadUnusedBundle(IntPtr L)
	{
		int result;
		try
		{
			// A call with only the receiver passes false for isNowUnload; a second slot supplies
			// the flag. Other counts raise a Lua error.
			int count = LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				resourceManager.UnloadUnusedBundle(false);
				result = 0;
			}
			else if (count == 2)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				bool isNowUnload = LuaDLL.luaL_checkboolean(L, 2);
				resourceManager.UnloadUnusedBundle(isNowUnload);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.UnloadUnusedBundle");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveBundle(IntPtr L)
	{
		int result;
		try
		{
			// With two slots, false is passed for isForceRemove; with three, slot 3 must be a
			// boolean, which is then used.
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string bundleName = ToLua.CheckString(L, 2);
				resourceManager.RemoveBundle(bundleName, false);
				result = 0;
			}
			else if (count == 3)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string bundleName = ToLua.CheckString(L, 2);
				bool isForceRemove = LuaDLL.luaL_checkboolean(L, 3);
				resourceManager.RemoveBundle(bundleName, isForceRemove);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RemoveBundle");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveBundles(IntPtr L)
	{
		int result;
		try
		{
			// This is the batch form of RemoveBundle. Slot 2 is converted to a string[], and
			// isForceRemove defaults to false when slot 3 is absent.
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string[] bundleNames = ToLua.CheckStringArray(L, 2);
				resourceManager.RemoveBundles(bundleNames, false);
				result = 0;
			}
			else if (count == 3)
			{
				ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
				string[] bundleNames = ToLua.CheckStringArray(L, 2);
				bool isForceRemove = LuaDLL.luaL_checkboolean(L, 3);
				resourceManager.RemoveBundles(bundleNames, isForceRemove);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ResourceManager.RemoveBundles");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Uninitialize(IntPtr L)
	{
		int result;
		try
		{
			// Requires exactly one slot, the receiver; any extra argument raises a Lua error.
			ToLua.CheckArgsCount(L, 1);
			ResourceManager resourceManager = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			resourceManager.Uninitialize();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_version(IntPtr L)
	{
		int result;
		try
		{
			// version is a static field, so no receiver is read from the stack; the value comes
			// straight from ResourceManager.version.
			ToLua.PushSealed<Version>(L, ResourceManager.version);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__spriteCache(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// ToObject does not validate the slot. If slot 1 is nil, obj stays null and the field
			// access below throws.
			obj = ToLua.ToObject(L, 1);
			ResourceManager resourceManager = (ResourceManager)obj;
			Dictionary<string, UnityEngine.Sprite> o = resourceManager._spriteCache;
			// PushSealed pushes the dictionary object held in _spriteCache, and returning 1 makes
			// it the Lua-side field value.
			ToLua.PushSealed<Dictionary<string, UnityEngine.Sprite>>(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			// The catch passes obj and a nil-receiver message to toluaL_exception, so the Lua
			// error can reflect whether the receiver was nil rather than only the raw exception.
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index _spriteCache on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_onProgress(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ResourceManager resourceManager = (ResourceManager)obj;
			ResourceManager.LoadProgressHandler o = resourceManager.onProgress;
			// Pushes the currently stored LoadProgressHandler delegate as the field's value.
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index onProgress on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_onComplete(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ResourceManager resourceManager = (ResourceManager)obj;
			Action o = resourceManager.onComplete;
			// Pushes the Action currently held in onComplete.
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index onComplete on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_aabbb(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ResourceManager resourceManager = (ResourceManager)obj;
			bool aabbb = resourceManager.aabbb;
			// The field is pushed as a native Lua boolean, not as a userdata.
			LuaDLL.lua_pushboolean(L, aabbb);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index aabbb on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DepInfoReader(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ResourceManager resourceManager = (ResourceManager)obj;
			AssetBundleDataReader depInfoReader = resourceManager.DepInfoReader;
			// DepInfoReader has a getter only; its AssetBundleDataReader is pushed as a userdata.
			ToLua.PushObject(L, depInfoReader);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index DepInfoReader on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isCurrentLoading(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ResourceManager resourceManager = (ResourceManager)obj;
			bool isCurrentLoading = resourceManager.isCurrentLoading;
			// isCurrentLoading is pushed as a Lua boolean; having no setter, it can only be read
			// from Lua.
			LuaDLL.lua_pushboolean(L, isCurrentLoading);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isCurrentLoading on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_version(IntPtr L)
	{
		int result;
		try
		{
			// The new value is read from slot 2; slot 1 is not used because the field is static.
			Version version = (Version)ToLua.CheckObject(L, 2, typeof(Version));
			ResourceManager.version = version;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__spriteCache(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ResourceManager resourceManager = (ResourceManager)obj;
			// Replaces the manager's whole cache dictionary with the object from slot 2, which
			// must be a Dictionary<string, UnityEngine.Sprite>.
			Dictionary<string, UnityEngine.Sprite> _spriteCache = (Dictionary<string, UnityEngine.Sprite>)ToLua.CheckObject(L, 2, typeof(Dictionary<string, UnityEngine.Sprite>));
			resourceManager._spriteCache = _spriteCache;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index _spriteCache on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_onProgress(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ResourceManager resourceManager = (ResourceManager)obj;
			// CheckDelegate converts the Lua value in slot 2 into a LoadProgressHandler. Assigning
			// it replaces any handler stored earlier rather than adding to it.
			ResourceManager.LoadProgressHandler onProgress = (ResourceManager.LoadProgressHandler)ToLua.CheckDelegate<ResourceManager.LoadProgressHandler>(L, 2);
			resourceManager.onProgress = onProgress;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index onProgress on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_onComplete(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ResourceManager resourceManager = (ResourceManager)obj;
			// As with onProgress, the assignment replaces the stored Action instead of combining
			// it with an existing one.
			Action onComplete = (Action)ToLua.CheckDelegate<Action>(L, 2);
			resourceManager.onComplete = onComplete;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index onComplete on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_aabbb(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ResourceManager resourceManager = (ResourceManager)obj;
			// luaL_checkboolean requires a real boolean in slot 2; nil or a number raises a Lua
			// error, and the field is then left unchanged.
			bool aabbb = LuaDLL.luaL_checkboolean(L, 2);
			resourceManager.aabbb = aabbb;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index aabbb on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ResourceManager_LoadProgressHandler(IntPtr L)
	{
		int result;
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// Slot 1 must be a Lua function; a call with zero arguments fails here before the
			// count is examined.
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);
			// With only the function, the delegate calls it directly. For example,
			// ResourceManager.LoadProgressHandler(f) builds a handler that invokes f.
			if (count == 1)
			{
				Delegate d = DelegateTraits<ResourceManager.LoadProgressHandler>.Create(func);
				ToLua.Push(L, d);
			}
			else
			{
				// Any count other than 1 takes this branch, and slots past 2 are not read. Slot 2
				// must be a table, which Create binds as self, so the function is called with that
				// table as its first argument.
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateTraits<ResourceManager.LoadProgressHandler>.Create(func, self);
				ToLua.Push(L, d);
			}
			// Either branch leaves exactly one value, the new delegate, on the stack for Lua to
			// receive.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
}
