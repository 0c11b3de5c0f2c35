// Stand-in of tolua's LuaInterface for this build: LuaState over KeraLua (real Lua 5.4).
// Standard libraries, print -> Debug.Log, require through LuaFileUtils, classes registered with
// BeginClass/RegFunction/RegVar/EndClass at the global path of the type's full name, C# objects as
// userdata holding a handle into this state's object table.
// No C# frame is ever crossed by a Lua error: every LuaCSFunction runs behind a trampoline that
// returns (true, results...) or (false, message) to a small Lua wrapper which raises the error on the
// Lua side, and every call from C# into Lua is a protected call.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        const string Bootstrap = @"
local error, rawget, rawset, type, tostring, select, load, setmetatable =
    error, rawget, rawset, type, tostring, select, load, setmetatable
local getmt = debug.getmetatable
local traceback = debug.traceback
local concat = table.concat
local H = {}

local function check(ok, ...)
    if ok then
        return ...
    end
    error((...), 2)
end

function H.wrap(raw)
    return function(...)
        return check(raw(...))
    end
end

local function index(self, k)
    local c = getmt(self)
    while c do
        local v = rawget(c, k)
        if v ~= nil then
            return v
        end
        local f = rawget(c, '.get')[k]
        if f then
            return f(self)
        end
        c = rawget(c, '.base')
    end
    return nil
end

local function newindex(self, k, v)
    local c = getmt(self)
    while c do
        local f = rawget(c, '.set')[k]
        if f then
            return f(self, v)
        end
        c = rawget(c, '.base')
    end
    error(""field or property '"" .. tostring(k) .. ""' does not exist"", 2)
end

local mts = setmetatable({}, { __mode = 'k' })
H.mts = mts
H.cache = setmetatable({}, { __mode = 'v' })
local classes = {}
local static_mt = {
    __index = function(t, k)
        local b = rawget(t, '.base')
        if b then
            return b[k]
        end
    end
}

function H.newclass(path)
    local cls = classes[path]
    if cls == nil then
        cls = { ['.get'] = {}, ['.set'] = {}, ['.name'] = path, __index = index, __newindex = newindex,
            __name = path, __gc = H.gc, __tostring = H.tostr }
        setmetatable(cls, static_mt)
        classes[path] = cls
        mts[cls] = true
    end
    local t = _G
    local first = 1
    while true do
        local dot = path:find('.', first, true)
        if not dot then
            break
        end
        local part = path:sub(first, dot - 1)
        local n = rawget(t, part)
        if type(n) ~= 'table' then
            n = {}
            rawset(t, part, n)
        end
        t = n
        first = dot + 1
    end
    rawset(t, path:sub(first), cls)
    return cls
end

function H.traceback(msg)
    if type(msg) ~= 'string' then
        msg = tostring(msg)
    end
    return traceback(msg, 2)
end

function H.getpath(name)
    local v = _G
    for part in name:gmatch('[^%.]+') do
        if type(v) ~= 'table' then
            return nil
        end
        v = v[part]
    end
    return v
end

function H.setup(gc, tostr, cprint, read)
    H.gc, H.tostr = gc, tostr
    H.bare = { __gc = gc, __tostring = tostr }
    mts[H.bare] = true
    print = function(...)
        local n = select('#', ...)
        local t = { ... }
        for i = 1, n do
            t[i] = tostring(t[i])
        end
        cprint(concat(t, '\t', 1, n))
    end
    local function searcher(name)
        local src, path = read(name)
        if src == nil then
            return ""\n\tno file '"" .. name .. ""' found by LuaFileUtils""
        end
        local fn, err = load(src, '@' .. path)
        if fn == nil then
            error(""error loading module '"" .. name .. ""' from file '"" .. path .. ""':\n\t"" .. err, 0)
        end
        return fn, path
    end
    package.searchers = { package.searchers[1], searcher }
end

return H
";

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        // Every delegate handed to native code stays referenced here for the life of the process.
        static readonly List<LuaCSFunction> functions = new List<LuaCSFunction>();
        static readonly Dictionary<LuaCSFunction, int> functionIds = new Dictionary<LuaCSFunction, int>();
        static readonly KeraLua.LuaFunction trampoline = Trampoline;
        static readonly KeraLua.LuaFunction collect = Collect;
        [ThreadStatic]
        static bool errorPending;

        KLua lua;
        IntPtr mainHandle;
        IntPtr running;
        bool disposed;
        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Dictionary<object, int> handles = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        int nextHandle = 1;
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, Type> classBases = new Dictionary<Type, Type>();
        readonly Dictionary<Type, int> metatableOfType = new Dictionary<Type, int>();
        int wrapRef;
        int newClassRef;
        int cacheRef;
        int metatablesRef;
        int bareRef;
        int tracebackRef;
        int getPathRef;
        int classTop;

        public LuaState()
        {
            lua = new KLua(true);
            lua.Encoding = Encoding.UTF8;
            mainHandle = lua.Handle;
            states[mainHandle] = this;
            if (lua.LoadString(Bootstrap, "=LuaInterface") != LuaStatus.OK || lua.PCall(0, 1, 0) != LuaStatus.OK)
            {
                throw new LuaException("LuaInterface bootstrap failed: " + lua.ToString(-1, false));
            }
            wrapRef = FieldRef("wrap");
            newClassRef = FieldRef("newclass");
            cacheRef = FieldRef("cache");
            metatablesRef = FieldRef("mts");
            tracebackRef = FieldRef("traceback");
            getPathRef = FieldRef("getpath");
            lua.PushString("setup");
            lua.RawGet(-2);
            lua.PushCFunction(collect);
            PushFunction(lua, ToLua.op_ToString);
            PushFunction(lua, Print);
            PushFunction(lua, ReadModule);
            if (lua.PCall(4, 0, 0) != LuaStatus.OK)
            {
                throw new LuaException("LuaInterface setup failed: " + lua.ToString(-1, false));
            }
            bareRef = FieldRef("bare");
            lua.SetTop(0);
            // tolua's own base types that the project's Lua uses.
            System_Collections_IEnumeratorWrap.Register(this);
        }

        /// <summary>The main thread's lua_State pointer.</summary>
        public IntPtr L
        {
            get { return mainHandle; }
        }

        /// <summary>The LuaState a lua_State pointer (main thread or coroutine) belongs to; null when none.</summary>
        public static LuaState Get(IntPtr L)
        {
            KLua l;
            return Get(L, out l);
        }

        internal static LuaState Get(IntPtr L, out KLua l)
        {
            l = KLua.FromIntPtr(L);
            if (l == null)
            {
                return null;
            }
            LuaState state;
            states.TryGetValue(l.MainThread.Handle, out state);
            return state;
        }

        public void AddSearchPath(string fullPath)
        {
            LuaFileUtils.Instance.AddSearchPath(fullPath);
        }

        /// <summary>Runs a Lua file found by LuaFileUtils ("Main.lua" or "Main"); throws LuaException on a Lua error.</summary>
        public void DoFile(string fileName)
        {
            byte[] buffer = LuaFileUtils.Instance.ReadFile(fileName);
            if (buffer == null)
            {
                throw new LuaException("cannot open " + fileName);
            }
            DoBuffer(buffer, "@" + LuaFileUtils.ChunkPath(fileName));
        }

        /// <summary>Runs a chunk and returns its results; throws LuaException on a Lua error.</summary>
        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            return DoBuffer(Encoding.UTF8.GetBytes(chunk), chunkName);
        }

        /// <summary>"Module.func" or "func"; null when missing (logged when beLogMiss).</summary>
        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            KLua l = Current();
            int top = l.GetTop();
            l.CheckStack(3);
            l.RawGetInteger(LuaRegistry.Index, getPathRef);
            l.PushString(name);
            if (l.PCall(1, 1, 0) != LuaStatus.OK || l.Type(-1) != LuaType.Function)
            {
                l.SetTop(top);
                if (beLogMiss)
                {
                    UnityEngine.Debug.LogWarning("Lua function " + name + " not exists");
                }
                return null;
            }
            // Each call takes a new registry reference and makes a new LuaFunction, even for the
            // same name. tolua's own LuaState keeps one LuaFunction per name in a cache and hands
            // that one out again.
            int reference = l.Ref(LuaRegistry.Index);
            l.SetTop(top);
            return new LuaFunction(reference, this);
        }

        public int BeginClass(Type t, Type baseType, string name = null)
        {
            CheckAlive();
            string path = ClassPath(t, name);
            lua.RawGetInteger(LuaRegistry.Index, newClassRef);
            lua.PushString(path);
            if (lua.PCall(1, 1, 0) != LuaStatus.OK)
            {
                string msg = lua.ToString(-1, false);
                lua.Pop(1);
                throw new LuaException("BeginClass " + path + ": " + msg);
            }
            classTop = lua.GetTop();
            int reference;
            if (!classRefs.TryGetValue(t, out reference))
            {
                lua.PushCopy(-1);
                reference = lua.Ref(LuaRegistry.Index);
                classRefs[t] = reference;
            }
            classBases[t] = baseType;
            metatableOfType.Clear();
            return reference;
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            lua.PushString(name);
            PushFunction(lua, func);
            lua.RawSet(classTop);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            RegAccessor(".get", name, get);
            RegAccessor(".set", name, set);
        }

        void RegAccessor(string table, string name, LuaCSFunction func)
        {
            if (func == null)
            {
                return;
            }
            lua.PushString(table);
            lua.RawGet(classTop);
            lua.PushString(name);
            PushFunction(lua, func);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        public void EndClass()
        {
            lua.SetTop(classTop - 1);
            classTop = 0;
            // Link every class to its nearest registered base, whatever the order of registration.
            foreach (KeyValuePair<Type, int> pair in classRefs)
            {
                lua.RawGetInteger(LuaRegistry.Index, pair.Value);
                lua.PushString(".base");
                int baseRef = FindClassRef(classBases[pair.Key], pair.Key);
                if (baseRef != 0)
                {
                    lua.RawGetInteger(LuaRegistry.Index, baseRef);
                }
                else
                {
                    lua.PushNil();
                }
                lua.RawSet(-3);
                lua.Pop(1);
            }
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            states.Remove(mainHandle);
            lua.Close();
            objects.Clear();
            handles.Clear();
        }

        internal bool IsDisposed
        {
            get { return disposed; }
        }

        int FindClassRef(Type baseType, Type self)
        {
            for (Type b = baseType; b != null; b = b.BaseType)
            {
                int reference;
                if (b != self && classRefs.TryGetValue(b, out reference))
                {
                    return reference;
                }
            }
            return 0;
        }

        static string ClassPath(Type t, string name)
        {
            string full = t.FullName ?? t.Name;
            if (t.IsGenericType)
            {
                full = (t.Namespace != null ? t.Namespace + "." : "") + t.Name.Replace('`', '_');
            }
            full = full.Replace('+', '.');
            if (!string.IsNullOrEmpty(name))
            {
                int dot = full.LastIndexOf('.');
                full = dot < 0 ? name : full.Substring(0, dot + 1) + name;
            }
            return full;
        }

        int FieldRef(string field)
        {
            lua.PushString(field);
            lua.RawGet(-2);
            return lua.Ref(LuaRegistry.Index);
        }

        void CheckAlive()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("LuaState");
            }
        }

        /// <summary>The thread Lua is running now (inside a LuaCSFunction), else the main thread.</summary>
        internal KLua Current()
        {
            CheckAlive();
            if (running != IntPtr.Zero)
            {
                return KLua.FromIntPtr(running);
            }
            return lua;
        }

        object[] DoBuffer(byte[] buffer, string chunkName)
        {
            KLua l = Current();
            int top = l.GetTop();
            l.CheckStack(3);
            PushTraceback(l);
            if (l.LoadBuffer(LuaFileUtils.StripBom(buffer), chunkName) != LuaStatus.OK)
            {
                string msg = l.ToString(-1, false);
                l.SetTop(top);
                throw new LuaException(msg);
            }
            return PCall(l, top, 0);
        }

        /// <summary>Stack: [top+1] traceback, [top+2] function, then nargs arguments. Returns the results, restores the top.</summary>
        internal object[] PCall(KLua l, int top, int nargs)
        {
            LuaStatus status = l.PCall(nargs, -1, top + 1);
            if (status != LuaStatus.OK)
            {
                string msg = l.ToString(-1, false) ?? ("(error object is a " + l.TypeName(-1) + " value)");
                l.SetTop(top);
                throw new LuaException(msg);
            }
            int n = l.GetTop() - top - 1;
            object[] results = new object[n];
            for (int i = 0; i < n; i++)
            {
                results[i] = ToObject(l, top + 2 + i);
            }
            l.SetTop(top);
            return results;
        }

        internal void PushTraceback(KLua l)
        {
            l.RawGetInteger(LuaRegistry.Index, tracebackRef);
        }

        // ---- LuaCSFunction registration ----

        /// <summary>Pushes a Lua function that calls func through the trampoline and raises its errors on the Lua side.</summary>
        internal void PushFunction(KLua l, LuaCSFunction func)
        {
            int id;
            lock (functions)
            {
                if (!functionIds.TryGetValue(func, out id))
                {
                    id = functions.Count;
                    functions.Add(func);
                    functionIds[func] = id;
                }
            }
            l.CheckStack(3);
            l.RawGetInteger(LuaRegistry.Index, wrapRef);
            l.PushInteger(id);
            l.PushCClosure(trampoline, 1);
            if (l.PCall(1, 1, 0) != LuaStatus.OK)
            {
                string msg = l.ToString(-1, false);
                l.Pop(1);
                throw new LuaException(msg);
            }
        }

        internal static void MarkError()
        {
            errorPending = true;
        }

        static int Trampoline(IntPtr L)
        {
            KLua l = KLua.FromIntPtr(L);
            LuaCSFunction func;
            lock (functions)
            {
                func = functions[(int)l.ToInteger(KLua.UpValueIndex(1))];
            }
            KLua main;
            LuaState state = Get(L, out main);
            IntPtr previous = IntPtr.Zero;
            if (state != null)
            {
                previous = state.running;
                state.running = L;
            }
            errorPending = false;
            int n;
            try
            {
                n = func(L);
            }
            catch (Exception e)
            {
                // The wraps catch their own exceptions; this is for anything else.
                l.SetTop(0);
                l.PushString(e.Message);
                errorPending = true;
                n = 1;
            }
            finally
            {
                if (state != null)
                {
                    state.running = previous;
                }
            }
            int top = l.GetTop();
            if (errorPending)
            {
                errorPending = false;
                if (top == 0)
                {
                    l.PushString("unknown error");
                }
                l.CheckStack(1);
                l.PushBoolean(false);
                l.Insert(-2);
                return 2;
            }
            if (n < 0)
            {
                n = 0;
            }
            if (n > top)
            {
                n = top;
            }
            l.CheckStack(1);
            l.PushBoolean(true);
            l.Insert(-(n + 1));
            return n + 1;
        }

        // ---- objects ----

        /// <summary>Pushes any C# value: nil, boolean, number, string, Lua ref, or a userdata handle for other objects.</summary>
        internal void Push(KLua l, object o)
        {
            l.CheckStack(4);
            if (o == null)
            {
                l.PushNil();
                return;
            }
            switch (o)
            {
                case string s:
                    l.PushString(s);
                    return;
                case bool b:
                    l.PushBoolean(b);
                    return;
                case sbyte or byte or short or ushort or int or uint or long:
                    l.PushInteger(Convert.ToInt64(o));
                    return;
                case ulong i:
                    l.PushInteger((long)i);
                    return;
                case float f:
                    l.PushNumber(f);
                    return;
                case double d:
                    l.PushNumber(d);
                    return;
                case decimal m:
                    l.PushNumber((double)m);
                    return;
                case LuaBaseRef r:
                    if (r.GetReference() > 0 && r.State == this)
                    {
                        l.RawGetInteger(LuaRegistry.Index, r.GetReference());
                    }
                    else
                    {
                        l.PushNil();
                    }
                    return;
                case UnityEngine.Object uo:
                    if (uo == null)
                    {
                        l.PushNil();
                        return;
                    }
                    break;
            }
            PushUserData(l, o);
        }

        void PushUserData(KLua l, object o)
        {
            // A struct is boxed into an uncached userdata with a new handle on every push, so a
            // Vector3 reaches Lua as userdata. tolua itself pushes Unity value types such as
            // Vector3 as Lua tables.
            bool cacheable = !o.GetType().IsValueType;
            int handle;
            if (cacheable && handles.TryGetValue(o, out handle))
            {
                l.RawGetInteger(LuaRegistry.Index, cacheRef);
                if (l.RawGetInteger(-1, handle) == LuaType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(2);
            }
            handle = nextHandle++;
            objects[handle] = o;
            if (cacheable)
            {
                handles[o] = handle;
            }
            IntPtr block = l.NewUserData(sizeof(int));
            Marshal.WriteInt32(block, handle);
            l.RawGetInteger(LuaRegistry.Index, MetatableRef(o.GetType()));
            l.SetMetaTable(-2);
            if (cacheable)
            {
                l.RawGetInteger(LuaRegistry.Index, cacheRef);
                l.PushCopy(-2);
                l.RawSetInteger(-2, handle);
                l.Pop(1);
            }
        }

        int MetatableRef(Type type)
        {
            int reference;
            if (metatableOfType.TryGetValue(type, out reference))
            {
                return reference;
            }
            reference = bareRef;
            for (Type t = type; t != null; t = t.BaseType)
            {
                int r;
                if (classRefs.TryGetValue(t, out r))
                {
                    reference = r;
                    break;
                }
            }
            if (reference == bareRef)
            {
                // No registered class along the base chain: the class of a registered interface it
                // implements (a pushed IEnumerator).
                foreach (Type i in type.GetInterfaces())
                {
                    int r;
                    if (classRefs.TryGetValue(i, out r))
                    {
                        reference = r;
                        break;
                    }
                }
            }
            metatableOfType[type] = reference;
            return reference;
        }

        /// <summary>The C# object of one of this state's userdata at idx; false for any other value.</summary>
        internal bool TryGetObject(KLua l, int idx, out object o)
        {
            o = null;
            idx = l.AbsIndex(idx);
            if (l.Type(idx) != LuaType.UserData || !l.GetMetaTable(idx))
            {
                return false;
            }
            l.RawGetInteger(LuaRegistry.Index, metatablesRef);
            l.PushCopy(-2);
            l.RawGet(-2);
            bool ours = l.ToBoolean(-1);
            l.Pop(3);
            if (!ours)
            {
                return false;
            }
            int handle = Marshal.ReadInt32(l.ToUserData(idx));
            objects.TryGetValue(handle, out o);
            return true;
        }

        /// <summary>nil -> null, boolean, number (double), string, C# object of a userdata, LuaTable, LuaFunction.</summary>
        internal object ToObject(KLua l, int idx)
        {
            switch (l.Type(idx))
            {
                case LuaType.Boolean:
                    return l.ToBoolean(idx);
                case LuaType.Number:
                    return l.ToNumber(idx);
                case LuaType.String:
                    return l.ToString(idx, false);
                case LuaType.UserData:
                    object o;
                    TryGetObject(l, idx, out o);
                    return o;
                case LuaType.Table:
                    l.PushCopy(idx);
                    return new LuaTable(l.Ref(LuaRegistry.Index), this);
                case LuaType.Function:
                    l.PushCopy(idx);
                    return new LuaFunction(l.Ref(LuaRegistry.Index), this);
                default:
                    return null;
            }
        }

        internal void Unref(int reference)
        {
            if (!disposed && reference > 0)
            {
                lua.Unref(LuaRegistry.Index, reference);
            }
        }

        internal void PushRef(KLua l, int reference)
        {
            l.RawGetInteger(LuaRegistry.Index, reference);
        }

        // __gc of every userdata: releases its handle.
        static int Collect(IntPtr L)
        {
            try
            {
                KLua l;
                LuaState state = Get(L, out l);
                IntPtr block = l.ToUserData(1);
                if (state == null || state.disposed || block == IntPtr.Zero)
                {
                    return 0;
                }
                int handle = Marshal.ReadInt32(block);
                object o;
                if (state.objects.TryGetValue(handle, out o))
                {
                    state.objects.Remove(handle);
                    int current;
                    if (o != null && !o.GetType().IsValueType && state.handles.TryGetValue(o, out current) && current == handle)
                    {
                        state.handles.Remove(o);
                    }
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int Print(IntPtr L)
        {
            try
            {
                UnityEngine.Debug.Log(KLua.FromIntPtr(L).ToString(1, false));
                return 0;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        // require's searcher: (name) -> source, chunk path | nil
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ReadModule(IntPtr L)
        {
            try
            {
                KLua l = KLua.FromIntPtr(L);
                string name = l.ToString(1, false);
                byte[] buffer = name == null ? null : LuaFileUtils.Instance.ReadFile(name);
                if (buffer == null)
                {
                    l.PushNil();
                    return 1;
                }
                l.PushBuffer(LuaFileUtils.StripBom(buffer));
                l.PushString(LuaFileUtils.ChunkPath(name));
                return 2;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }
    }
}
