/// <summary>
/// Exposes the static DoTweenPathLuaUtil tween helpers to Lua scripts through ToLua. Register binds
/// a Lua name to each callback, and each callback takes its arguments off the Lua stack, converts
/// and type-checks them, calls the matching C# helper, and pushes any result back. Callbacks that
/// create a tween or answer a query return 1 with one pushed value. Setters and playback controls
/// return 0, so Lua gets nothing to chain on and must keep the tween handle from the creating call.
/// Where a helper has several C# overloads, the argument count alone picks one, and any exception
/// becomes a Lua error instead of escaping into native code.
/// </summary>
public class DoTweenPathLuaUtilWrap
{
	/// <summary>
	/// Register this type to lua vm
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
        // BeginClass opens the Lua-side class for DoTweenPathLuaUtil with System.Object as its
        // base, and every RegFunction call must sit between it and EndClass to land on that class.
        L.BeginClass(typeof(DoTweenPathLuaUtil), typeof(System.Object));
        // Each string is the exact name Lua scripts call, so renaming a string breaks scripts that
        // use the old name even though the C# callback is unchanged.
        L.RegFunction("DOPath", DOPath);
		L.RegFunction("SetEase", SetEase);
		L.RegFunction("DOScaleX", DOScaleX);
		L.RegFunction("DOMove", DOMove);
		L.RegFunction("DoRotation", DoRotation);
		L.RegFunction("DoLocalRotation", DoLocalRotation);
		L.RegFunction("DoLocalRotationX", DoLocalRotationX);
		L.RegFunction("DoScale", DoScale);
		L.RegFunction("DOMoveX", DOMoveX);
		L.RegFunction("DOLocalMove", DOLocalMove);
		L.RegFunction("DOLocalMoveY", DOLocalMoveY);
		L.RegFunction("SetRelative", SetRelative);
		L.RegFunction("DOLocalMoveX", DOLocalMoveX);
		L.RegFunction("DOLocalMoveZ", DOLocalMoveZ);
		L.RegFunction("SetLookAt", SetLookAt);
		L.RegFunction("SetLookAtPosition", SetLookAtPosition);
		L.RegFunction("SetSpeedBased", SetSpeedBased);
		L.RegFunction("SetAutoKill", SetAutoKill);
		L.RegFunction("SetRecyclable", SetRecyclable);
		L.RegFunction("Kill", Kill);
		L.RegFunction("IsActive", IsActive);
		L.RegFunction("IsPlaying", IsPlaying);
		L.RegFunction("DOPause", DOPause);
		L.RegFunction("SetEaseTweener", SetEaseTweener);
		L.RegFunction("OnComplete", OnComplete);
		L.RegFunction("OnRewind", OnRewind);
		L.RegFunction("DORewind", DORewind);
		L.RegFunction("DOPlay", DOPlay);
		L.RegFunction("DORestart", DORestart);
		L.RegFunction("SetLoop", SetLoop);
		L.RegFunction("SetDelay", SetDelay);
		L.RegFunction("SetOptions", SetOptions);
		L.RegFunction("DOPlayBackwards", DOPlayBackwards);
		L.RegFunction("DoColor", DoColor);
		L.RegFunction("DOPlay_Comp", DOPlay_Comp);
		L.RegFunction("DORestart_Comp", DORestart_Comp);
		L.RegFunction("DOPlayBackwards_Comp", DOPlayBackwards_Comp);
		// PathLerp is the only registered function that takes neither a tween nor a scene object,
		// only an array of points.
		L.RegFunction("PathLerp", PathLerp);
		L.RegFunction("OnWaypointChanged", OnWaypointChanged);
		// New is the Lua-side constructor, so DoTweenPathLuaUtil.New() in Lua runs
		// _CreateDoTweenPathLuaUtil rather than a helper method.
		L.RegFunction("New", _CreateDoTweenPathLuaUtil);
		// __tostring is a Lua metamethod, so tostring() on an instance goes through ToLua's
		// generic op_ToString.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// EndClass closes the class opened by BeginClass and completes the registration.
		L.EndClass();
	}

	/// <summary>
	/// Create DoTweenPathLuaUtil
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateDoTweenPathLuaUtil(System.IntPtr L)
	{
		// The body runs inside try so a managed exception never unwinds across the native Lua
		// boundary; the catch reports it as a Lua error instead.
		try
		{
			// lua_gettop gives the number of values Lua passed, because a callback's stack holds
			// only its arguments on entry.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an instance.
			if (count == 0)
			{
				DoTweenPathLuaUtil obj = new DoTweenPathLuaUtil();
				// PushObject hands the new instance to Lua as a userdata, and returning 1 tells
				// Lua that one result sits on the stack.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error with this message; for example
				// DoTweenPathLuaUtil.New(5) has a count of 1 and ends here.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DoTweenPathLuaUtil.New");
			}
		}
		catch (System.Exception e)
		{
			// toluaL_exception turns the caught exception into a Lua error, and its return value
			// is handed back as the callback's result count.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute marks this static method as callable from native code,
	/// which ahead-of-time compiled platforms need for callbacks passed to the Lua library; every
	/// callback in this class carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOPath(System.IntPtr L)
	{
		try
		{
			// The overload is chosen from the argument count alone, not from the argument types.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Five arguments select the shortest DOPath overload: target Transform, waypoints, a
			// number, path type and path mode.
			if (count == 5)
			{
				// Lua stack slots are numbered from 1, so slot 1 is the first argument;
				// CheckObject<Transform> raises an error when that value is not a Transform.
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				// CheckStructArray reads the second argument into a new Vector3 array for the
				// helper.
				UnityEngine.Vector3[] arg1 = LuaInterface.ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
				// luaL_checknumber yields a double, and the cast to float narrows its precision
				// before it is forwarded.
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// Enum arguments arrive as boxed enum values and are checked against the enum's
				// Type before the cast.
				DG.Tweening.PathType arg3 = (DG.Tweening.PathType)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.PathType));
				DG.Tweening.PathMode arg4 = (DG.Tweening.PathMode)LuaInterface.ToLua.CheckObject(L, 5, typeof(DG.Tweening.PathMode));
				// The result is typed TweenerCore<Vector3, Path, PathOptions>, the exact type that
				// SetEase, SetRelative, SetLookAt, SetLookAtPosition, SetOptions and
				// OnWaypointChanged check their first argument against.
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> o = DoTweenPathLuaUtil.DOPath(arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6)
			{
				// Six arguments repeat the five-argument layout and add a whole number in slot 6.
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				UnityEngine.Vector3[] arg1 = LuaInterface.ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.PathType arg3 = (DG.Tweening.PathType)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.PathType));
				DG.Tweening.PathMode arg4 = (DG.Tweening.PathMode)LuaInterface.ToLua.CheckObject(L, 5, typeof(DG.Tweening.PathMode));
				// Casting the double to int truncates toward zero, so 3.7 becomes 3 and -1.5
				// becomes -1.
				int arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> o = DoTweenPathLuaUtil.DOPath(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
            else if (count == 7)
            {
                // Seven arguments repeat the six-argument layout and add a color in slot 7.
                UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
                UnityEngine.Vector3[] arg1 = LuaInterface.ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
                float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
                DG.Tweening.PathType arg3 = (DG.Tweening.PathType)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.PathType));
                DG.Tweening.PathMode arg4 = (DG.Tweening.PathMode)LuaInterface.ToLua.CheckObject(L, 5, typeof(DG.Tweening.PathMode));
                int arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
                UnityEngine.Color? arg6 = null;
                // The seventh argument is read as a Color? through ToLua's nullable checker and
                // forwarded as it is.
                arg6 = LuaInterface.ToLua.CheckNullable<UnityEngine.Color>(L, 7);
                DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, DG.Tweening.Plugins.Core.PathCore.Path, DG.Tweening.Plugins.Options.PathOptions> o
                    = DoTweenPathLuaUtil.DOPath(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
                LuaInterface.ToLua.PushObject(L, o);
                return 1;
            }
            else
            {
				// Any other count ends here, for example 4 or 8. An explicit trailing nil still
				// counts, so DOPath(t, pts, 2, pt, pm, nil) selects the six-argument branch and
				// then fails the number check on slot 6.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DoTweenPathLuaUtil.DOPath");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetEase(System.IntPtr L)
	{
		try
		{
			// CheckArgsCount accepts exactly two arguments, because this helper has a single
			// overload.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Only the path tweener type returned by DOPath passes this check; SetEaseTweener is
			// the entry here that takes any Tween.
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> arg0 = (DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>)LuaInterface.ToLua.CheckObject<DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>>(L, 1);
			// The ease arrives as a boxed Ease enum value, unlike SetEaseTweener, which takes a
			// plain number.
			DG.Tweening.Ease arg1 = (DG.Tweening.Ease)LuaInterface.ToLua.CheckObject(L, 2, typeof(DG.Tweening.Ease));
			DoTweenPathLuaUtil.SetEase(arg0, arg1);
			// Returning 0 pushes nothing back, so the Lua call yields no value.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOScaleX(System.IntPtr L)
	{
		try
		{
			// Three arguments: the target Transform and two numbers, forwarded in order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			// The result is typed as a plain Tweener, so it works with the Tween-typed setters
			// below but not with the path-only ones such as SetEase.
			DG.Tweening.Tweener o = DoTweenPathLuaUtil.DOScaleX(arg0, arg1, arg2);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOMove(System.IntPtr L)
	{
		try
		{
			// Three arguments: target, a Vector3 and a number.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			// The vector goes through ToLua.ToVector3, while the Transform and number use Check
			// readers.
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			// DOMove returns a plain Tweener, which is pushed as userdata for later calls such as
			// SetLoop or OnComplete.
			DG.Tweening.Tweener o = DoTweenPathLuaUtil.DOMove(arg0, arg1, arg2);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoRotation(System.IntPtr L)
	{
		try
		{
			// Six arguments: a Transform, four numbers in slots 2 to 5, and a RotateMode enum in
			// slot 6.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			// The RotateMode must be a boxed enum value; a plain Lua number in slot 6 fails this
			// check.
			DG.Tweening.RotateMode arg5 = (DG.Tweening.RotateMode)LuaInterface.ToLua.CheckObject(L, 6, typeof(DG.Tweening.RotateMode));
			// All four numbers are forwarded in argument order, so swapping slots in Lua swaps the
			// helper's parameters.
			DG.Tweening.Tweener o = DoTweenPathLuaUtil.DoRotation(arg0, arg1, arg2, arg3, arg4, arg5);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoLocalRotation(System.IntPtr L)
	{
		try
		{
			// Five arguments: the same layout as DoRotation without the RotateMode.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			DG.Tweening.Tweener o = DoTweenPathLuaUtil.DoLocalRotation(arg0, arg1, arg2, arg3, arg4);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoLocalRotationX(System.IntPtr L)
	{
		try
		{
			// Three arguments: target and two numbers, forwarded in order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			DG.Tweening.Tweener o = DoTweenPathLuaUtil.DoLocalRotationX(arg0, arg1, arg2);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoScale(System.IntPtr L)
	{
		try
		{
			// Five arguments: a Transform and four numbers, forwarded in order.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			DG.Tweening.Tweener o = DoTweenPathLuaUtil.DoScale(arg0, arg1, arg2, arg3, arg4);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOMoveX(System.IntPtr L)
	{
		try
		{
			// Three arguments: target and two numbers.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			DG.Tweening.Tweener o = DoTweenPathLuaUtil.DOMoveX(arg0, arg1, arg2);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOLocalMove(System.IntPtr L)
	{
		try
		{
			// Two overloads share this name, told apart only by count: three selects the vector
			// form and five the separate-number form.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				// Three arguments: target, a Vector3 and a number.
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DoTweenPathLuaUtil.DOLocalMove(arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5)
			{
				// Five arguments: target and four numbers in slots 2 to 5, forwarded in order to
				// the number overload.
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				DG.Tweening.Tweener o = DoTweenPathLuaUtil.DOLocalMove(arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Any other count, such as 4, ends here.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DoTweenPathLuaUtil.DOLocalMove");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOLocalMoveY(System.IntPtr L)
	{
		try
		{
			// Three arguments: target and two numbers, forwarded in order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			DG.Tweening.Tweener o = DoTweenPathLuaUtil.DOLocalMoveY(arg0, arg1, arg2);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRelative(System.IntPtr L)
	{
		try
		{
			// Exactly one argument, the path tweener, is accepted.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// A Tweener from DOMove or the other single-axis calls fails this check, because only
			// DOPath's path tweener type passes.
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> arg0 = (DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>)LuaInterface.ToLua.CheckObject<DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>>(L, 1);
			// The helper acts on the tweener in place, and nothing is returned to Lua.
			DoTweenPathLuaUtil.SetRelative(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOLocalMoveX(System.IntPtr L)
	{
		try
		{
			// Three arguments: target and two numbers.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			DG.Tweening.Tweener o = DoTweenPathLuaUtil.DOLocalMoveX(arg0, arg1, arg2);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOLocalMoveZ(System.IntPtr L)
	{
		try
		{
			// Three arguments: target and two numbers.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			DG.Tweening.Tweener o = DoTweenPathLuaUtil.DOLocalMoveZ(arg0, arg1, arg2);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLookAt(System.IntPtr L)
	{
		try
		{
			// Three overloads are selected by count: 2, 3 or 4 arguments. Each one starts with the
			// path tweener and a number.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> arg0 = (DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>)LuaInterface.ToLua.CheckObject<DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>>(L, 1);
				// The number in slot 2 is read as a double and narrowed to float.
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				DoTweenPathLuaUtil.SetLookAt(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> arg0 = (DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>)LuaInterface.ToLua.CheckObject<DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>>(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3? arg2 = null;
				// Slot 3 is read as a Vector3? through ToLua's nullable checker.
				arg2 = LuaInterface.ToLua.CheckNullable<UnityEngine.Vector3>(L, 3);
				DoTweenPathLuaUtil.SetLookAt(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4)
			{
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> arg0 = (DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>)LuaInterface.ToLua.CheckObject<DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>>(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3? arg2 = null;
				// The four-argument form reads Vector3? values from both slot 3 and slot 4, in
				// that order.
				arg2 = LuaInterface.ToLua.CheckNullable<UnityEngine.Vector3>(L, 3);
				UnityEngine.Vector3? arg3 = null;
				arg3 = LuaInterface.ToLua.CheckNullable<UnityEngine.Vector3>(L, 4);
				DoTweenPathLuaUtil.SetLookAt(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				// Counts below 2 or above 4 end here.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DoTweenPathLuaUtil.SetLookAt");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLookAtPosition(System.IntPtr L)
	{
		try
		{
			// Three overloads are selected by count: 4, 5 or 6 arguments. Each one starts with the
			// path tweener and three numbers.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> arg0 = (DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>)LuaInterface.ToLua.CheckObject<DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>>(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				// Slots 2 to 4 are read as three separate numbers rather than as one Vector3, and
				// are forwarded in order.
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				DoTweenPathLuaUtil.SetLookAtPosition(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5)
			{
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> arg0 = (DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>)LuaInterface.ToLua.CheckObject<DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>>(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				UnityEngine.Vector3? arg4 = null;
				// The five-argument form adds one Vector3? from slot 5.
				arg4 = LuaInterface.ToLua.CheckNullable<UnityEngine.Vector3>(L, 5);
				DoTweenPathLuaUtil.SetLookAtPosition(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 6)
			{
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> arg0 = (DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>)LuaInterface.ToLua.CheckObject<DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>>(L, 1);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				UnityEngine.Vector3? arg4 = null;
				arg4 = LuaInterface.ToLua.CheckNullable<UnityEngine.Vector3>(L, 5);
				UnityEngine.Vector3? arg5 = null;
				// The six-argument form reads Vector3? values from slots 5 and 6, in that order.
				arg5 = LuaInterface.ToLua.CheckNullable<UnityEngine.Vector3>(L, 6);
				DoTweenPathLuaUtil.SetLookAtPosition(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else
			{
				// Counts outside 4 to 6 end here.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DoTweenPathLuaUtil.SetLookAtPosition");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSpeedBased(System.IntPtr L)
	{
		try
		{
			// Two arguments: any Tween and a boolean, so tweeners from every creating call here
			// are accepted.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaInterface.ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			// luaL_checkboolean reads and checks slot 2 as a Lua boolean before it is forwarded.
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			DoTweenPathLuaUtil.SetSpeedBased(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetAutoKill(System.IntPtr L)
	{
		try
		{
			// Two arguments: any Tween and a boolean.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaInterface.ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			DoTweenPathLuaUtil.SetAutoKill(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRecyclable(System.IntPtr L)
	{
		try
		{
			// Two arguments: any Tween and a boolean.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaInterface.ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			DoTweenPathLuaUtil.SetRecyclable(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Kill(System.IntPtr L)
	{
		try
		{
			// The boolean is required, so Kill(t) with one argument fails the count check before
			// the helper runs.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaInterface.ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			DoTweenPathLuaUtil.Kill(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsActive(System.IntPtr L)
	{
		try
		{
			// One argument: any Tween.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaInterface.ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			bool o = DoTweenPathLuaUtil.IsActive(arg0);
			// lua_pushboolean pushes a native Lua boolean rather than a userdata, so Lua can test
			// the result directly.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsPlaying(System.IntPtr L)
	{
		try
		{
			// One argument: any Tween.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaInterface.ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			bool o = DoTweenPathLuaUtil.IsPlaying(arg0);
			// The result comes back as a native Lua boolean.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOPause(System.IntPtr L)
	{
		try
		{
			// This takes the Transform itself rather than a tween handle, so the helper receives
			// only the object.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			DoTweenPathLuaUtil.DOPause(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetEaseTweener(System.IntPtr L)
	{
		try
		{
			// Two arguments: any Tween and a number for the ease.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaInterface.ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			// The ease is read as a number and truncated to int, so 4.9 is forwarded as 4; compare
			// SetEase, which checks for an Ease enum value.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			DoTweenPathLuaUtil.SetEaseTweener(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnComplete(System.IntPtr L)
	{
		try
		{
			// Two arguments: any Tween and a Lua function.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaInterface.ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			// CheckDelegate<Action> wraps the Lua function in a System.Action, so the helper
			// receives an ordinary delegate.
			System.Action arg1 = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 2);
			DoTweenPathLuaUtil.OnComplete(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnRewind(System.IntPtr L)
	{
		try
		{
			// Two arguments: any Tween and a Lua function.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaInterface.ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			// The Lua function is wrapped in a System.Action in the same way as in OnComplete.
			System.Action arg1 = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 2);
			DoTweenPathLuaUtil.OnRewind(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DORewind(System.IntPtr L)
	{
		try
		{
			// One argument: the Transform, not a tween handle.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			DoTweenPathLuaUtil.DORewind(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOPlay(System.IntPtr L)
	{
		try
		{
			// One argument: the Transform, not a tween handle.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			DoTweenPathLuaUtil.DOPlay(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DORestart(System.IntPtr L)
	{
		try
		{
			// One argument: the Transform, not a tween handle.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			DoTweenPathLuaUtil.DORestart(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLoop(System.IntPtr L)
	{
		try
		{
			// Three arguments: any Tween, a number and a LoopType enum value.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaInterface.ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			// The number is truncated to int, so 2.5 is forwarded as 2.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The LoopType must be a boxed enum value; a plain number in slot 3 fails the check.
			DG.Tweening.LoopType arg2 = (DG.Tweening.LoopType)LuaInterface.ToLua.CheckObject(L, 3, typeof(DG.Tweening.LoopType));
			DoTweenPathLuaUtil.SetLoop(arg0, arg1, arg2);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetDelay(System.IntPtr L)
	{
		try
		{
			// Two arguments: any Tween and a number, which is narrowed to float before it is
			// forwarded.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaInterface.ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			DoTweenPathLuaUtil.SetDelay(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetOptions(System.IntPtr L)
	{
		try
		{
			// Four arguments: the path tweener, a boolean and two AxisConstraint values.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			// Only DOPath's path tweener type passes this check.
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> arg0 = (DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>)LuaInterface.ToLua.CheckObject<DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>>(L, 1);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			// The two AxisConstraint values are read from slots 3 and 4 and forwarded in that
			// order.
			DG.Tweening.AxisConstraint arg2 = (DG.Tweening.AxisConstraint)LuaInterface.ToLua.CheckObject(L, 3, typeof(DG.Tweening.AxisConstraint));
			DG.Tweening.AxisConstraint arg3 = (DG.Tweening.AxisConstraint)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.AxisConstraint));
			DoTweenPathLuaUtil.SetOptions(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOPlayBackwards(System.IntPtr L)
	{
		try
		{
			// One argument: the Transform, not a tween handle.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			DoTweenPathLuaUtil.DOPlayBackwards(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoColor(System.IntPtr L)
	{
		try
		{
			// Six arguments: a UI Image followed by five numbers.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			// Slot 1 must be a UnityEngine.UI.Image; another Graphic or a Transform fails this
			// check.
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Image>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			float arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			// The five numbers are forwarded in argument order, and the resulting Tweener is
			// pushed back for use with the Tween-typed setters.
			DG.Tweening.Tweener o = DoTweenPathLuaUtil.DoColor(arg0, arg1, arg2, arg3, arg4, arg5);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOPlay_Comp(System.IntPtr L)
	{
		try
		{
			// One argument, typed as Component rather than Transform, so any Component passes,
			// including a Transform.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.CheckObject<UnityEngine.Component>(L, 1);
			DoTweenPathLuaUtil.DOPlay_Comp(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DORestart_Comp(System.IntPtr L)
	{
		try
		{
			// One argument, any Component.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.CheckObject<UnityEngine.Component>(L, 1);
			DoTweenPathLuaUtil.DORestart_Comp(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DOPlayBackwards_Comp(System.IntPtr L)
	{
		try
		{
			// One argument, any Component.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.CheckObject<UnityEngine.Component>(L, 1);
			DoTweenPathLuaUtil.DOPlayBackwards_Comp(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int PathLerp(System.IntPtr L)
	{
		try
		{
			// One argument: an array of points.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The Lua array is read into a new Vector3 array before it is forwarded.
			UnityEngine.Vector3[] arg0 = LuaInterface.ToLua.CheckStructArray<UnityEngine.Vector3>(L, 1);
			UnityEngine.Vector3[] o = DoTweenPathLuaUtil.PathLerp(arg0);
			// The returned array goes through ToLua.Push rather than PushObject, the generic array
			// path ToLua uses for Vector3 arrays.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnWaypointChanged(System.IntPtr L)
	{
		try
		{
			// Two arguments: the path tweener and a Lua function.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Only DOPath's path tweener type passes this check.
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions> arg0 = (DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>)LuaInterface.ToLua.CheckObject<DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,DG.Tweening.Plugins.Core.PathCore.Path,DG.Tweening.Plugins.Options.PathOptions>>(L, 1);
			// The Lua function is wrapped in an Action<int>, so each call from C# passes one
			// integer to the Lua function.
			System.Action<int> arg1 = (System.Action<int>)LuaInterface.ToLua.CheckDelegate<System.Action<int>>(L, 2);
			DoTweenPathLuaUtil.OnWaypointChanged(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
