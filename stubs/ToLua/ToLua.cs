// Replacement for ToLua's LuaInterface on KeraLua: the stack helpers that the wraps call (LuaDLL,
// ToLua), Lua functions and tables held from C#, delegates made from Lua functions, and the file
// loader that reads scripts from asset bundles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using KL = KeraLua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        static KL.Lua Lua(IntPtr L) { return LuaState.Get(L).lua; }

        public static int lua_gettop(IntPtr L) { return Lua(L).GetTop(); }

        /// <summary>Raises a Lua error with the message once the C# function returns.</summary>
        public static int luaL_throw(IntPtr L, string message)
        {
            // Only records the message. The trampoline raises the error after the C# function
            // returns, so statements after a call whose return value is ignored still run. ToLua's
            // luaL_throw raises the Lua error at once.
            LuaState.pendingError = message;
            return 0;
        }

        public static int toluaL_exception(IntPtr L, Exception e)
        {
            LuaState.pendingError = e.Message;
            return 0;
        }

        public static int toluaL_exception(IntPtr L, Exception e, object o, string message)
        {
            LuaState.pendingError = o == null ? message : e.Message;
            return 0;
        }

        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            var lua = Lua(L);
            // Only a value of Lua type number passes, so a numeric string such as "3" is rejected
            // here. Lua's own luaL_checknumber, which ToLua calls, converts such a string.
            if (lua.Type(stackPos) != KL.LuaType.Number) throw ToLua.ArgError(L, stackPos, "number");
            return lua.ToNumber(stackPos);
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            var lua = Lua(L);
            if (lua.Type(stackPos) != KL.LuaType.Boolean) throw ToLua.ArgError(L, stackPos, "boolean");
            return lua.ToBoolean(stackPos);
        }

        public static void lua_pushboolean(IntPtr L, bool value) { Lua(L).PushBoolean(value); }
        public static void lua_pushinteger(IntPtr L, long value) { Lua(L).PushInteger(value); }
    }

    public static class ToLua
    {
        static KL.Lua Lua(IntPtr L) { return LuaState.Get(L).lua; }

        internal static LuaException ArgError(IntPtr L, int pos, string expected)
        {
            var lua = Lua(L);
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", pos, expected, lua.TypeName(lua.Type(pos))));
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = Lua(L).GetTop();
            if (n != count) throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
        }

        public static object ToObject(IntPtr L, int stackPos)
        {
            var state = LuaState.Get(L);
            var lua = state.lua;
            switch (lua.Type(stackPos))
            {
                // Lua 5.4 integers come back as a boxed long and floats as a double. ToLua runs on
                // LuaJIT, which has no integer subtype, so it gives a double for every number.
                case KL.LuaType.Number: return lua.IsInteger(stackPos) ? (object)lua.ToInteger(stackPos) : lua.ToNumber(stackPos);
                case KL.LuaType.String: return lua.ToString(stackPos, false);
                case KL.LuaType.Boolean: return lua.ToBoolean(stackPos);
                case KL.LuaType.Function: return new LuaFunction(state, Ref(lua, stackPos));
                case KL.LuaType.Table: return new LuaTable(state, Ref(lua, stackPos));
                case KL.LuaType.UserData:
                    object o;
                    return state.TryGetObject(stackPos, out o) ? o : null;
                default: return null;
            }
        }

        static int Ref(KL.Lua lua, int stackPos)
        {
            lua.PushCopy(stackPos);
            return lua.Ref(KL.LuaRegistry.Index);
        }

        /// <summary>A value of the given type: userdata, enums from numbers, Vector3 and Color from
        /// tables, arrays and dictionaries from tables, nil as null.</summary>
        internal static object ToType(IntPtr L, int stackPos, Type t)
        {
            var lua = Lua(L);
            stackPos = lua.AbsIndex(stackPos);
            var type = lua.Type(stackPos);
            if (type == KL.LuaType.Nil || type == KL.LuaType.None)
            {
                if (t.IsValueType && Nullable.GetUnderlyingType(t) == null) throw ArgError(L, stackPos, t.Name);
                return null;
            }
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(Vector3)) return ToVector3(L, stackPos);
            if (t == typeof(Color)) return ToColor(L, stackPos);
            if (t.IsEnum && type == KL.LuaType.Number) return Enum.ToObject(t, lua.ToInteger(stackPos));
            if (t == typeof(string) && (type == KL.LuaType.String || type == KL.LuaType.Number)) return lua.ToString(stackPos, false);
            if (t == typeof(bool) && type == KL.LuaType.Boolean) return lua.ToBoolean(stackPos);
            if (t.IsPrimitive && type == KL.LuaType.Number) return Convert.ChangeType(lua.ToNumber(stackPos), t);
            if (typeof(Delegate).IsAssignableFrom(t) && type == KL.LuaType.Function)
                return DelegateFactory.Create(t, (LuaFunction)ToObject(L, stackPos), null);
            if (type == KL.LuaType.Table && t.IsArray) return TableToArray(L, stackPos, t.GetElementType());
            if (type == KL.LuaType.Table && typeof(IDictionary).IsAssignableFrom(t) && t.IsGenericType)
            {
                var args = t.GetGenericArguments();
                var dict = (IDictionary)Activator.CreateInstance(t);
                lua.PushNil();
                while (lua.Next(stackPos))
                {
                    dict[ToType(L, -2, args[0])] = ToType(L, -1, args[1]);
                    lua.Pop(1);
                }
                return dict;
            }
            object o = ToObject(L, stackPos);
            if (o != null && t.IsInstanceOfType(o)) return o;
            throw ArgError(L, stackPos, t.Name);
        }

        static Array TableToArray(IntPtr L, int stackPos, Type element)
        {
            var lua = Lua(L);
            int n = lua.RawLen(stackPos);
            var array = Array.CreateInstance(element, n);
            for (int i = 1; i <= n; i++)
            {
                lua.RawGetInteger(stackPos, i);
                array.SetValue(ToType(L, -1, element), i - 1);
                lua.Pop(1);
            }
            return array;
        }

        public static object CheckObject<T>(IntPtr L, int stackPos) { return ToType(L, stackPos, typeof(T)); }

        public static object CheckObject(IntPtr L, int stackPos, Type type) { return ToType(L, stackPos, type); }

        public static string CheckString(IntPtr L, int stackPos) { return (string)ToType(L, stackPos, typeof(string)); }

        public static string[] CheckStringArray(IntPtr L, int stackPos) { return (string[])ToType(L, stackPos, typeof(string[])); }

        public static T[] CheckStructArray<T>(IntPtr L, int stackPos) { return (T[])ToType(L, stackPos, typeof(T[])); }

        public static T? CheckNullable<T>(IntPtr L, int stackPos) where T : struct { return (T?)ToType(L, stackPos, typeof(T?)); }

        public static object CheckDelegate<T>(IntPtr L, int stackPos) { return ToType(L, stackPos, typeof(T)); }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            var type = Lua(L).Type(stackPos);
            if (type == KL.LuaType.Nil) return null;
            if (type != KL.LuaType.Function) throw ArgError(L, stackPos, "function");
            return (LuaFunction)ToObject(L, stackPos);
        }

        public static LuaTable CheckLuaTable(IntPtr L, int stackPos)
        {
            var type = Lua(L).Type(stackPos);
            if (type == KL.LuaType.Nil) return null;
            if (type != KL.LuaType.Table) throw ArgError(L, stackPos, "table");
            return (LuaTable)ToObject(L, stackPos);
        }

        static float Field(KL.Lua lua, int stackPos, string name, float fallback)
        {
            float v = lua.GetField(stackPos, name) == KL.LuaType.Number ? (float)lua.ToNumber(-1) : fallback;
            lua.Pop(1);
            return v;
        }

        public static Vector3 ToVector3(IntPtr L, int stackPos)
        {
            var lua = Lua(L);
            if (lua.Type(stackPos) != KL.LuaType.Table) return Vector3.zero;
            stackPos = lua.AbsIndex(stackPos);
            return new Vector3(Field(lua, stackPos, "x", 0), Field(lua, stackPos, "y", 0), Field(lua, stackPos, "z", 0));
        }

        public static Color ToColor(IntPtr L, int stackPos)
        {
            var lua = Lua(L);
            if (lua.Type(stackPos) != KL.LuaType.Table) return Color.clear;
            stackPos = lua.AbsIndex(stackPos);
            return new Color(Field(lua, stackPos, "r", 0), Field(lua, stackPos, "g", 0), Field(lua, stackPos, "b", 0), Field(lua, stackPos, "a", 1));
        }

        static void PushFields(KL.Lua lua, string[] names, float[] values)
        {
            lua.CreateTable(0, names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                lua.PushNumber(values[i]);
                lua.SetField(-2, names[i]);
            }
        }

        /// <summary>Pushes a value as Lua sees it: numbers, strings, tables for vectors, colours and
        /// arrays, userdata for other objects.</summary>
        public static void Push(IntPtr L, object o)
        {
            var state = LuaState.Get(L);
            var lua = state.lua;
            // A Vector3 or Color goes out as a plain table with no metatable, so Lua-side vector
            // and colour methods are not available on it. ToLua gives these values its own Vector3
            // and Color metatables.
            if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null)) lua.PushNil();
            else if (o is bool) lua.PushBoolean((bool)o);
            else if (o is string) lua.PushString((string)o);
            else if (o is Enum) lua.PushInteger(Convert.ToInt64(o));
            else if (o is float || o is double || o is decimal) lua.PushNumber(Convert.ToDouble(o));
            else if (o.GetType().IsPrimitive) lua.PushInteger(Convert.ToInt64(o));
            else if (o is Vector3) { var v = (Vector3)o; PushFields(lua, new[] { "x", "y", "z" }, new[] { v.x, v.y, v.z }); }
            else if (o is Color) { var c = (Color)o; PushFields(lua, new[] { "r", "g", "b", "a" }, new[] { c.r, c.g, c.b, c.a }); }
            else if (o is LuaFunction) lua.RawGetInteger(KL.LuaRegistry.Index, ((LuaFunction)o).reference);
            else if (o is LuaTable) lua.RawGetInteger(KL.LuaRegistry.Index, ((LuaTable)o).reference);
            else if (o is Array && !(o is byte[]))
            {
                // Arrays other than byte[] are copied into a new Lua table indexed from 1, so
                // changes made in Lua do not reach the C# array. ToLua passes arrays as userdata
                // instead.
                var array = (Array)o;
                lua.CreateTable(array.Length, 0);
                for (int i = 0; i < array.Length; i++)
                {
                    Push(L, array.GetValue(i));
                    lua.RawSetInteger(-2, i + 1);
                }
            }
            else state.PushObject(o);
        }

        public static void PushObject(IntPtr L, object o) { Push(L, o); }

        public static void PushSealed<T>(IntPtr L, T o) { Push(L, o); }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            Lua(L).PushString(o != null ? o.ToString() : "nil");
            return 1;
        }
    }

    /// <summary>A Lua function held from C#.</summary>
    public class LuaFunction : IDisposable
    {
        readonly LuaState _state;
        internal int reference;

        internal LuaFunction(LuaState state, int reference)
        {
            _state = state;
            this.reference = reference;
        }

        public object[] Call(params object[] args) { return _state.PCall(reference, args); }

        public void Dispose()
        {
            if (reference != 0 && _state.L != IntPtr.Zero) _state.lua.Unref(KL.LuaRegistry.Index, reference);
            reference = 0;
        }
    }

    /// <summary>A Lua table held from C#.</summary>
    public class LuaTable
    {
        /// <summary>
        /// Only keeps the registry reference, with no indexer, call or Dispose. ToLua's LuaTable
        /// offers indexers for reading and writing fields, and Dispose to release the reference.
        /// </summary>
        internal readonly int reference;
        internal LuaTable(LuaState state, int reference) { this.reference = reference; }
    }

    public static class DelegateTraits<T>
    {
        public static Delegate Create(LuaFunction func) { return DelegateFactory.Create(typeof(T), func, null); }
        public static Delegate Create(LuaFunction func, LuaTable self) { return DelegateFactory.Create(typeof(T), func, self); }
    }

    /// <summary>Builds a delegate of any type that calls the Lua function, with self first when given.</summary>
    internal static class DelegateFactory
    {
        public static Delegate Create(Type type, LuaFunction func, LuaTable self)
        {
            var invoke = type.GetMethod("Invoke");
            var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var args = Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object))));
            Expression call = Expression.Call(typeof(DelegateFactory).GetMethod("Invoke"), Expression.Constant(func), Expression.Constant(self, typeof(LuaTable)), args,
                Expression.Constant(invoke.ReturnType, typeof(Type)));
            if (invoke.ReturnType != typeof(void)) call = Expression.Convert(call, invoke.ReturnType);
            return Expression.Lambda(type, call, parameters).Compile();
        }

        public static object Invoke(LuaFunction func, LuaTable self, object[] args, Type returnType)
        {
            var results = func.Call(self == null ? args : new object[] { self }.Concat(args).ToArray());
            if (returnType == typeof(void)) return null;
            object r = results.Length > 0 ? results[0] : null;
            if (r == null) return returnType.IsValueType ? Activator.CreateInstance(returnType) : null;
            return returnType.IsInstanceOfType(r) ? r : Convert.ChangeType(r, returnType);
        }
    }

    /// <summary>Finds Lua files: with beZip, "Main.lua" in bundle "lua" and "Mahjong/MjTest.lua" as
    /// "MjTest.lua" in bundle "lua_mahjong"; otherwise on disk.</summary>
    public class LuaFileUtils
    {
        protected static LuaFileUtils instance;
        public bool beZip;
        protected readonly Dictionary<string, AssetBundle> zipMap = new Dictionary<string, AssetBundle>();

        public static LuaFileUtils Instance
        {
            get { return instance ?? (instance = new LuaFileUtils()); }
        }

        public void AddSearchBundle(string name, AssetBundle bundle) { zipMap[name] = bundle; }

        public virtual byte[] ReadFile(string fileName)
        {
            fileName = fileName.Replace('\\', '/');
            if (!fileName.EndsWith(".lua")) fileName += ".lua";
            // Without beZip, only the path as given, relative to the working directory, is tried.
            // ToLua's LuaFileUtils also looks through its list of added search paths.
            if (!beZip) return File.Exists(fileName) ? File.ReadAllBytes(fileName) : null;
            int pos = fileName.LastIndexOf('/');
            string zipName = pos < 0 ? "lua" : "lua_" + fileName.Substring(0, pos).Replace('/', '_').ToLowerInvariant();
            AssetBundle zip;
            if (!zipMap.TryGetValue(zipName, out zip)) return null;
            var text = zip.LoadAsset<TextAsset>(fileName.Substring(pos + 1));
            return text != null ? text.bytes : null;
        }
    }
}
