// Replacement for ToLua's LuaInterface on KeraLua (Lua 5.4): a Lua state that loads files through
// LuaFileUtils, calls global and dotted functions, and registers modules and classes whose C#
// functions raise Lua errors through a Lua-side wrapper instead of unwinding native frames.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KL = KeraLua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    public class LuaState : IDisposable
    {
        const string Bootstrap = @"
local rawget, rawset, setmetatable, error, tostring = rawget, rawset, setmetatable, error, tostring
local log = ...
print = function(...)
  local t = table.pack(...)
  for i = 1, t.n do t[i] = tostring(t[i]) end
  log(table.concat(t, '\t', 1, t.n))
end
local M = {}
local function find(cls, k)
  while cls do
    local v = rawget(cls, k)
    if v ~= nil then return v, false end
    local g = rawget(cls, '.get')[k]
    if g then return g, true end
    cls = rawget(cls, '.base')
  end
end
local function setter(cls, k)
  while cls do
    local s = rawget(cls, '.set')[k]
    if s then return s end
    cls = rawget(cls, '.base')
  end
end
local function check(ok, ...)
  if ok then return ... end
  error((...), 0)
end
function M.wrap(raw) return function(...) return check(raw(...)) end end
function M.class(cls, base, gc, eq)
  rawset(cls, '.base', base)
  rawset(cls, '.obj', true)
  rawset(cls, '__gc', gc)
  rawset(cls, '__eq', eq)
  rawset(cls, '__index', function(o, k)
    local v, isget = find(cls, k)
    if isget then return v(o) end
    return v
  end)
  rawset(cls, '__newindex', function(o, k, v)
    local s = setter(cls, k)
    if not s then error('field or property ' .. tostring(k) .. ' does not exist', 2) end
    s(o, v)
  end)
  setmetatable(cls, { __index = cls.__index, __newindex = cls.__newindex })
end
function M.searcher(loader)
  table.insert(package.searchers, 2, function(name)
    local chunk = loader(name)
    if type(chunk) == 'function' then return chunk, name end
    return chunk
  end)
end
return M
";
        static readonly Dictionary<IntPtr, LuaState> _states = new Dictionary<IntPtr, LuaState>();
        static LuaState _last;
        [ThreadStatic] internal static string pendingError;
        static readonly KL.LuaFunction _trampoline = Trampoline, _gc = Gc, _eq = Eq, _tostring = ToStringMeta, _loader = Loader, _print = Print;

        internal readonly KL.Lua lua;
        internal readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        internal readonly Dictionary<Type, int> classes = new Dictionary<Type, int>();
        readonly List<LuaCSFunction> _functions = new List<LuaCSFunction>();
        readonly Stack<Type> _classTypes = new Stack<Type>();
        readonly int _helpers, _plainMeta;
        int _nextHandle;
        public IntPtr L { get; private set; }

        public LuaState()
        {
            lua = new KL.Lua();
            lua.Encoding = System.Text.Encoding.UTF8;
            L = lua.Handle;
            _states[L] = this;
            _last = this;
            lua.OpenLibs();
            Check(lua.LoadString(Bootstrap, "tolua"));
            lua.PushCFunction(_print);
            Check(lua.PCall(1, 1, 0));
            _helpers = lua.Ref(KL.LuaRegistry.Index);
            lua.NewTable();
            lua.PushBoolean(true);
            lua.SetField(-2, ".obj");
            lua.PushCFunction(_gc);
            lua.SetField(-2, "__gc");
            lua.PushCFunction(_eq);
            lua.SetField(-2, "__eq");
            lua.PushCFunction(_tostring);
            lua.SetField(-2, "__tostring");
            _plainMeta = lua.Ref(KL.LuaRegistry.Index);
            Helper("searcher");
            lua.PushCFunction(_loader);
            Check(lua.PCall(1, 0, 0));
        }

        internal static LuaState Get(IntPtr L)
        {
            LuaState state;
            if (_states.TryGetValue(L, out state)) return state;
            var main = KL.Lua.FromIntPtr(L).MainThread;
            return main != null && _states.TryGetValue(main.Handle, out state) ? state : _last;
        }

        void Helper(string name)
        {
            lua.RawGetInteger(KL.LuaRegistry.Index, _helpers);
            lua.GetField(-1, name);
            lua.Remove(-2);
        }

        void Check(KL.LuaStatus status)
        {
            if (status == KL.LuaStatus.OK) return;
            string message = lua.ToString(-1);
            lua.Pop(1);
            throw new LuaException(message);
        }

        /// <summary>
        /// Empty in this stub, because the constructor already opens the libraries and runs the
        /// bootstrap chunk. In ToLua, Start does more setup work on the state before scripts run.
        /// </summary>
        public void Start() { }

        public void DoFile(string fileName)
        {
            byte[] bytes = LuaFileUtils.Instance.ReadFile(fileName);
            if (bytes == null) throw new LuaException("cannot open " + fileName);
            int top = lua.GetTop();
            Check(lua.LoadBuffer(bytes, "@" + fileName));
            Check(lua.PCall(0, -1, 0));
            lua.SetTop(top);
        }

        public void DoString(string chunk, string chunkName = "LuaState.DoString")
        {
            int top = lua.GetTop();
            Check(lua.LoadString(chunk, chunkName));
            Check(lua.PCall(0, -1, 0));
            lua.SetTop(top);
        }

        /// <summary>A global or dotted function ("TcpNetwork.DispatchMsg"), or null when there is none.</summary>
        public LuaFunction GetFunction(string name)
        {
            int top = lua.GetTop();
            string[] parts = name.Split('.');
            lua.PushGlobalTable();
            foreach (var part in parts)
            {
                if (lua.Type(-1) != KL.LuaType.Table) break;
                lua.GetField(-1, part);
                lua.Remove(-2);
            }
            LuaFunction func = lua.Type(-1) == KL.LuaType.Function ? new LuaFunction(this, lua.Ref(KL.LuaRegistry.Index)) : null;
            lua.SetTop(top);
            return func;
        }

        public object[] Call(string funcName, params object[] args)
        {
            var func = GetFunction(funcName);
            if (func == null) throw new LuaException("function " + funcName + " not found");
            using (func) return func.Call(args);
        }

        internal object[] PCall(int reference, object[] args)
        {
            int top = lua.GetTop();
            lua.RawGetInteger(KL.LuaRegistry.Index, reference);
            foreach (var arg in args ?? new object[0]) ToLua.Push(L, arg);
            Check(lua.PCall(args == null ? 0 : args.Length, -1, 0));
            var results = new object[lua.GetTop() - top];
            for (int i = 0; i < results.Length; i++) results[i] = ToLua.ToObject(L, top + 1 + i);
            lua.SetTop(top);
            return results;
        }

        public void BeginModule(string name)
        {
            if (name == null)
            {
                lua.PushGlobalTable();
                return;
            }
            if (lua.GetField(-1, name) != KL.LuaType.Table)
            {
                lua.Pop(1);
                lua.NewTable();
                lua.PushCopy(-1);
                lua.SetField(-3, name);
            }
        }

        public void EndModule() { lua.Pop(1); }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            lua.NewTable();
            lua.NewTable();
            lua.SetField(-2, ".get");
            lua.NewTable();
            lua.SetField(-2, ".set");
            lua.PushCopy(-1);
            lua.SetField(-3, name ?? t.Name);
            _classTypes.Push(baseType);
            classes[t] = 0;
            _classTypes.Push(t);
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            PushFunction(func);
            lua.SetField(-2, name);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            if (get != null)
            {
                lua.GetField(-1, ".get");
                PushFunction(get);
                lua.SetField(-2, name);
                lua.Pop(1);
            }
            if (set != null)
            {
                lua.GetField(-1, ".set");
                PushFunction(set);
                lua.SetField(-2, name);
                lua.Pop(1);
            }
        }

        public void EndClass()
        {
            Type t = _classTypes.Pop(), baseType = _classTypes.Pop();
            Helper("class");
            lua.PushCopy(-2);
            int baseRef;
            if (baseType != null && classes.TryGetValue(baseType, out baseRef)) lua.RawGetInteger(KL.LuaRegistry.Index, baseRef);
            else lua.PushNil();
            lua.PushCFunction(_gc);
            lua.PushCFunction(_eq);
            Check(lua.PCall(4, 0, 0));
            classes[t] = lua.Ref(KL.LuaRegistry.Index);
        }

        void PushFunction(LuaCSFunction func)
        {
            Helper("wrap");
            _functions.Add(func);
            lua.PushInteger(_functions.Count - 1);
            lua.PushCClosure(_trampoline, 1);
            Check(lua.PCall(1, 1, 0));
        }

        /// <summary>Calls the registered function and hands back (true, results...) or (false, message).</summary>
        static int Trampoline(IntPtr L)
        {
            var lua = KL.Lua.FromIntPtr(L);
            var state = Get(L);
            var func = state._functions[(int)lua.ToInteger(KL.Lua.UpValueIndex(1))];
            pendingError = null;
            int n;
            try
            {
                n = func(L);
            }
            catch (Exception e)
            {
                pendingError = e.Message;
                n = 0;
            }
            if (pendingError != null)
            {
                string message = pendingError;
                pendingError = null;
                lua.SetTop(0);
                lua.PushBoolean(false);
                lua.PushString(message);
                return 2;
            }
            lua.PushBoolean(true);
            lua.Insert(-(n + 1));
            return n + 1;
        }

        internal void PushObject(object o)
        {
            int handle = ++_nextHandle;
            objects[handle] = o;
            Marshal.WriteInt32(lua.NewUserData(4), handle);
            int meta = _plainMeta;
            for (var t = o.GetType(); t != null; t = t.BaseType)
                if (classes.TryGetValue(t, out meta) && meta != 0) break;
            lua.RawGetInteger(KL.LuaRegistry.Index, meta == 0 ? _plainMeta : meta);
            lua.SetMetaTable(-2);
        }

        internal bool TryGetObject(int index, out object o)
        {
            o = null;
            if (lua.Type(index) != KL.LuaType.UserData || !lua.GetMetaTable(index)) return false;
            bool ours = lua.GetField(-1, ".obj") == KL.LuaType.Boolean;
            lua.Pop(2);
            return ours && objects.TryGetValue(Marshal.ReadInt32(lua.ToUserData(index)), out o);
        }

        static int Gc(IntPtr L)
        {
            var lua = KL.Lua.FromIntPtr(L);
            Get(L).objects.Remove(Marshal.ReadInt32(lua.ToUserData(1)));
            return 0;
        }

        static int Eq(IntPtr L)
        {
            var state = Get(L);
            object a, b;
            state.lua.PushBoolean(state.TryGetObject(1, out a) && state.TryGetObject(2, out b) && Equals(a, b));
            return 1;
        }

        static int ToStringMeta(IntPtr L)
        {
            var state = Get(L);
            object o;
            state.lua.PushString(state.TryGetObject(1, out o) ? o.ToString() : "userdata");
            return 1;
        }

        /// <summary>Lua's print writes to the console.</summary>
        static int Print(IntPtr L)
        {
            // Writes only the first argument, and writes it to the console. The bootstrap's
            // Lua-side print joins all its arguments with tabs before calling this. ToLua sends
            // print output to Unity's log instead.
            Console.WriteLine(KL.Lua.FromIntPtr(L).ToString(1));
            return 0;
        }

        /// <summary>require's searcher: reads "a.b" as "a/b.lua" through LuaFileUtils.</summary>
        static int Loader(IntPtr L)
        {
            var lua = KL.Lua.FromIntPtr(L);
            string name = lua.ToString(1);
            byte[] bytes = LuaFileUtils.Instance.ReadFile(name.Replace('.', '/') + ".lua");
            if (bytes == null)
            {
                lua.PushString("\n\tno file '" + name + "' in the Lua bundles");
                return 1;
            }
            lua.LoadBuffer(bytes, "@" + name);
            return 1;
        }

        public void Dispose()
        {
            if (L == IntPtr.Zero) return;
            lua.Close();
            _states.Remove(L);
            if (_last == this) _last = null;
            L = IntPtr.Zero;
        }
    }
}
