/// <summary>
/// Exposes SpineOperate to Lua scripts through the ToLua binding layer. Register declares the Lua
/// class with SpineBase as its base type and maps each Lua name to a static callback, so it must
/// run against the LuaState before Lua code can call SpineOperate.New or any method listed there.
/// Each callback reads its arguments from the Lua stack by position, with the SpineOperate instance
/// at index 1 for instance methods. It then calls the matching C# member, pushes any result and
/// returns how many values it pushed. Overloads are picked by argument count alone, and any C#
/// exception is handed back to Lua as an error.
/// </summary>
public class SuperSpine_SpineOperateWrap
{			
	/// <summary>
	/// Names registered between BeginClass and EndClass become members of the Lua class table.
	/// "New" is bound to the constructor wrapper, and "__tostring" lets tostring(obj) in Lua use
	/// the library's generic object-to-string conversion.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(SuperSpine.SpineOperate), typeof(SuperSpine.SpineBase), null);
		L.RegFunction(@"Create", Create);
		L.RegFunction(@"PushAnimation", PushAnimation);
		L.RegFunction(@"ReplaceAnimation", ReplaceAnimation);
		L.RegFunction(@"SetAnimationMultiplicator", SetAnimationMultiplicator);
		L.RegFunction(@"SetAnimationTimeScale", SetAnimationTimeScale);
		L.RegFunction(@"SetCharacterColor", SetCharacterColor);
		L.RegFunction(@"SetPauseStatus", SetPauseStatus);
		L.RegFunction(@"SetDirection", SetDirection);
		L.RegFunction(@"SetColor", SetColor);
		L.RegFunction(@"FadeOut", FadeOut);
		L.RegFunction(@"FadeIn", FadeIn);
		L.RegFunction(@"RefreshAlpha", RefreshAlpha);
		L.RegFunction(@"ResetSortValue", ResetSortValue);
		L.RegFunction(@"GetMaxSort", GetMaxSort);
		L.RegFunction(@"GetMinSort", GetMinSort);
		L.RegFunction(@"ReplaceSingleSpine", ReplaceSingleSpine);
		L.RegFunction(@"ReplaceSpines", ReplaceSpines);
		L.RegFunction(@"New", _CreateSuperSpine_SpineOperate);
		L.RegFunction(@"__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}
	/// <summary>
	/// The attribute marks the static method as a native callback, which ahead-of-time compiled
	/// Mono/IL2CPP builds require for methods handed to native Lua as function pointers.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateSuperSpine_SpineOperate(System.IntPtr L)
	{
		try
		{
			// At entry the stack holds only the call's arguments, so lua_gettop is the argument
			// count. Six arguments select the six-parameter constructor, seven add the dictionary
			// at index 7, and any other count is reported to Lua as an error.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 6)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				// Vector3 and Color are read with the To helpers, while the GameObject, string,
				// bool and number arguments around them use the Check helpers.
				UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
				UnityEngine.Color arg3 = LuaInterface.ToLua.ToColor(L, 4);
				bool arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				// luaL_checknumber yields a double, and the int cast truncates toward zero, so 2.9
				// passed from Lua becomes 2.
				int arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				SuperSpine.SpineOperate obj = new SuperSpine.SpineOperate(arg0, arg1, arg2, arg3, arg4, arg5);
				// The new instance goes onto the stack, and returning 1 tells Lua that the call
				// produced one result.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 7)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
				UnityEngine.Color arg3 = LuaInterface.ToLua.ToColor(L, 4);
				bool arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				int arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				// The seventh argument is checked against the Dictionary<int, string> type before
				// being passed to the constructor.
				System.Collections.Generic.Dictionary<int, string> arg6 = (System.Collections.Generic.Dictionary<int, string>)LuaInterface.ToLua.CheckObject(L, 7, typeof(System.Collections.Generic.Dictionary<int, string>));
				SuperSpine.SpineOperate obj = new SuperSpine.SpineOperate(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Reports the unmatched count to Lua as an error that names the constructor.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SuperSpine.SpineOperate.New");
			}
		}
		catch(System.Exception e)
		{
			// Exceptions from argument checks or from the constructor are converted into a Lua
			// error here. Without this, they would have to unwind through native Lua frames.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Create(System.IntPtr L)
	{
		try
		{
			// Counts 2 through 5 select ever longer Create overloads, each adding one trailing
			// parameter. For example, Create(go, "name", true) has 3 arguments and calls
			// Create(GameObject, string, bool). A count of 1 or 6 falls through to the error
			// branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				SuperSpine.SpineOperate o = SuperSpine.SpineOperate.Create(arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				SuperSpine.SpineOperate o = SuperSpine.SpineOperate.Create(arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				// The fourth argument is truncated from double to int, as in the constructor.
				int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				SuperSpine.SpineOperate o = SuperSpine.SpineOperate.Create(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// Only the five-argument form passes a Dictionary<int, string>, checked at index
				// 5.
				System.Collections.Generic.Dictionary<int, string> arg4 = (System.Collections.Generic.Dictionary<int, string>)LuaInterface.ToLua.CheckObject(L, 5, typeof(System.Collections.Generic.Dictionary<int, string>));
				SuperSpine.SpineOperate o = SuperSpine.SpineOperate.Create(arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Counts outside 2 to 5 are reported to Lua as an error that names Create.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: SuperSpine.SpineOperate.Create");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int PushAnimation(System.IntPtr L)
	{
		try
		{
			// Exactly five stack values are required: the instance at index 1 plus the four method
			// arguments.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// The last parameter is unsigned, so the Lua number is cast from double to uint rather
			// than to int.
			uint arg3 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			bool o = obj.PushAnimation(arg0, arg1, arg2, arg3);
			// The boolean returned by PushAnimation reaches Lua as the call's single result.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReplaceAnimation(System.IntPtr L)
	{
		try
		{
			// The call needs the instance, the animation name and the flag. Like PushAnimation, it
			// hands its boolean result back to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			bool o = obj.ReplaceAnimation(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetAnimationMultiplicator(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			// The Lua number is narrowed from double to float. The method returns 0 because
			// nothing is pushed back.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetAnimationMultiplicator(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetAnimationTimeScale(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			// Same shape as SetAnimationMultiplicator: one float after the instance and no
			// results.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetAnimationTimeScale(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetCharacterColor(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			// The colour is read with ToColor, just like the constructor's fourth argument.
			UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
			obj.SetCharacterColor(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetPauseStatus(System.IntPtr L)
	{
		try
		{
			// With method-call syntax the instance is counted, so obj:SetPauseStatus() gives a
			// count of 1 and calls the parameterless overload. obj:SetPauseStatus(true) gives 2
			// and passes the flag explicitly.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 1)
			{
				SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
				obj.SetPauseStatus();
				return 0;
			}
			else if (count == 2)
			{
				SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
				bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				obj.SetPauseStatus(arg0);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: SuperSpine.SpineOperate.SetPauseStatus");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetDirection(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			// Exactly one boolean follows the instance. luaL_checkboolean reads index 2 as the
			// direction flag.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.SetDirection(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetColor(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			// Same path as SetCharacterColor, but it forwards to SetColor.
			UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
			obj.SetColor(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FadeOut(System.IntPtr L)
	{
		try
		{
			// The optional float decides the overload: obj:FadeOut() uses the parameterless form,
			// and obj:FadeOut(0.5) passes 0.5 as a float.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 1)
			{
				SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
				obj.FadeOut();
				return 0;
			}
			else if (count == 2)
			{
				SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				obj.FadeOut(arg0);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: SuperSpine.SpineOperate.FadeOut");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FadeIn(System.IntPtr L)
	{
		try
		{
			// Same count-based choice as FadeOut, between the parameterless and single-float
			// overloads.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 1)
			{
				SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
				obj.FadeIn();
				return 0;
			}
			else if (count == 2)
			{
				SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				obj.FadeIn(arg0);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: SuperSpine.SpineOperate.FadeIn");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshAlpha(System.IntPtr L)
	{
		try
		{
			// Also a count-based choice: one value calls RefreshAlpha() and two values pass a
			// float.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 1)
			{
				SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
				obj.RefreshAlpha();
				return 0;
			}
			else if (count == 2)
			{
				SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				obj.RefreshAlpha(arg0);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: SuperSpine.SpineOperate.RefreshAlpha");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ResetSortValue(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			// The sort value is truncated to int before the call, so 10.7 from Lua becomes 10.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.ResetSortValue(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetMaxSort(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			// No arguments besides the instance. The int result is pushed as a Lua integer.
			int o = obj.GetMaxSort();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetMinSort(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			// Mirrors GetMaxSort, returning the minimum as a single Lua integer.
			int o = obj.GetMinSort();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReplaceSingleSpine(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			// The argument order is the int at index 2, then the string at index 3, matching the
			// C# method's parameter order.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.ReplaceSingleSpine(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReplaceSpines(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SuperSpine.SpineOperate obj = (SuperSpine.SpineOperate)LuaInterface.ToLua.CheckObject<SuperSpine.SpineOperate>(L, 1);
			// The mapping is checked as a Dictionary<int, string>, the same type accepted by the
			// longer constructor and Create overloads.
			System.Collections.Generic.Dictionary<int, string> arg0 = (System.Collections.Generic.Dictionary<int, string>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, string>));
			// Nothing is pushed afterwards, so the Lua call returns no values.
			obj.ReplaceSpines(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
