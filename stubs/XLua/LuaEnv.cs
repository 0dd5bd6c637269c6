// Stand-in for xLua's XLua.LuaEnv: one Lua 5.4 state (KeraLua) with the C# bridge, the CS table and require loaders.
using System;
using System.Collections.Generic;
using System.Text;
using XLua.LuaDLL;
using KLua = KeraLua.Lua;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        const string InitChunk = @"
local MARK = ...
local error, select, rawget, rawset, setmetatable, type = error, select, rawget, rawset, setmetatable, type
local traceback = debug.traceback
local function check(...)
    if (...) == MARK then error(select(2, ...), 2) end
    return ...
end
local H = {}
function H.wrap(f) return function(...) return check(f(...)) end end
function H.errfunc(e)
    if type(e) == 'string' then return traceback(e, 2) end
    return e
end
function H.get(t, k) return t[k] end
function H.set(t, k, v) t[k] = v end
function H.meta(meta, methods, getters, setters, fb_index, fb_newindex)
    meta.__index = function(obj, k)
        local v = rawget(methods, k)
        if v ~= nil then return v end
        local g = rawget(getters, k)
        if g ~= nil then return g(obj) end
        return fb_index(obj, k, methods)
    end
    meta.__newindex = function(obj, k, v)
        local s = rawget(setters, k)
        if s ~= nil then s(obj, v) return end
        fb_newindex(obj, k, v)
    end
end
function H.class(cls, meta, getters, setters, typeobj, fb_index, fb_newindex, ctor)
    meta.__index = function(_, k)
        local g = rawget(getters, k)
        if g ~= nil then return g() end
        return fb_index(typeobj, k, cls)
    end
    meta.__newindex = function(_, k, v)
        local s = rawget(setters, k)
        if s ~= nil then s(v) return end
        fb_newindex(typeobj, k, v)
    end
    if rawget(meta, '__call') == nil then meta.__call = ctor end
    rawset(cls, 'UnderlyingSystemType', typeobj)
    setmetatable(cls, meta)
end
function H.cs(import, searcher)
    local ns = {}
    ns.__index = function(t, k)
        if type(k) ~= 'string' then return nil end
        local p = rawget(t, '.fqn')
        local fqn = p and (p .. '.' .. k) or k
        local v = import(fqn)
        if v == nil then v = setmetatable({ ['.fqn'] = fqn }, ns) end
        rawset(t, k, v)
        return v
    end
    CS = setmetatable({}, ns)
    typeof = function(cls) return rawget(cls, 'UnderlyingSystemType') end
    table.insert(package.searchers, 2, searcher)
end
return H
";

        internal readonly KLua state;
        public readonly IntPtr rawL;
        public IntPtr L => rawL;
        public readonly ObjectTranslator translator;
        public readonly int errorFuncRef;
        public readonly List<CustomLoader> customLoaders = new List<CustomLoader>();
        internal readonly int wrapRef, getRef, setRef, metaRef, classRef;
        internal bool disposed;
        readonly Queue<int> releasedRefs = new Queue<int>();
        readonly LuaTable global;

        public LuaEnv()
        {
            state = new KLua(true);
            state.Encoding = Encoding.UTF8;
            rawL = state.Handle;
            translator = new ObjectTranslator(this);
            ObjectTranslatorPool.Instance.Add(rawL, translator);
            if (state.LoadString(InitChunk, "xlua_init") != KeraLua.LuaStatus.OK)
                throw new LuaException(state.ToString(-1, false));
            state.PushLightUserData(Lua.ErrorMarker);
            if (state.PCall(1, 1, 0) != KeraLua.LuaStatus.OK)
                throw new LuaException(state.ToString(-1, false));
            int RefField(string name)
            {
                state.GetField(-1, name);
                return state.Ref(KeraLua.LuaRegistry.Index);
            }
            wrapRef = RefField("wrap");
            errorFuncRef = RefField("errfunc");
            getRef = RefField("get");
            setRef = RefField("set");
            metaRef = RefField("meta");
            classRef = RefField("class");
            state.GetField(-1, "cs");
            state.Remove(-2);
            translator.PushFunction(rawL, ObjectTranslator.ImportType);
            // This custom-loader searcher is the only one added to package.searchers here, at
            // position 2, ahead of Lua's own file searchers. xLua also adds searchers for its
            // built-in libraries and, under Unity, for Resources and StreamingAssets.
            translator.PushFunction(rawL, LoadFromCustomLoaders);
            if (state.PCall(2, 0, 0) != KeraLua.LuaStatus.OK)
                throw new LuaException(state.ToString(-1, false));
            state.RawGetInteger(KeraLua.LuaRegistry.Index, 2);
            global = new LuaTable(state.Ref(KeraLua.LuaRegistry.Index), this);
        }

        public LuaTable Global => global;

        static int LoadFromCustomLoaders(IntPtr L)
        {
            LuaEnv env = ObjectTranslatorPool.Instance.Find(L).luaEnv;
            KLua s = Lua.S(L);
            string name = s.ToString(1, false);
            foreach (CustomLoader loader in env.customLoaders)
            {
                string path = name;
                byte[] bytes = loader(ref path);
                if (bytes == null)
                    continue;
                if (s.LoadBuffer(bytes, "@" + path) != KeraLua.LuaStatus.OK)
                    return Lua.luaL_error(L, "error loading module " + name + " from CustomLoader, " + s.ToString(-1, false));
                s.PushString(path);
                return 2;
            }
            s.PushString("\n\tno such file '" + name + "' in CustomLoaders!");
            return 1;
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return DoString(Encoding.UTF8.GetBytes(chunk), chunkName, env);
        }

        public object[] DoString(byte[] chunk, string chunkName = "chunk", LuaTable env = null)
        {
            int oldTop = state.GetTop();
            int errFunc = Lua.load_error_func(rawL, errorFuncRef);
            if (state.LoadBuffer(chunk, chunkName) == KeraLua.LuaStatus.OK)
            {
                if (env != null)
                {
                    env.push(rawL);
                    state.SetUpValue(-2, 1);
                }
                if (state.PCall(0, -1, errFunc) == KeraLua.LuaStatus.OK)
                {
                    state.Remove(errFunc);
                    return translator.PopValues(rawL, oldTop);
                }
            }
            ThrowExceptionFromError(oldTop);
            return null;
        }

        public void ThrowExceptionFromError(int oldTop)
        {
            object err = translator.GetObject(rawL, -1, typeof(object));
            state.SetTop(oldTop);
            throw new LuaException(err == null ? "error object is nil" : err.ToString());
        }

        public LuaTable NewTable()
        {
            state.NewTable();
            return new LuaTable(state.Ref(KeraLua.LuaRegistry.Index), this);
        }

        public void AddLoader(CustomLoader loader)
        {
            customLoaders.Add(loader);
        }

        internal void ReleaseRef(int reference, bool now)
        {
            if (disposed)
                return;
            if (now)
                state.Unref(KeraLua.LuaRegistry.Index, reference);
            else
                lock (releasedRefs)
                    releasedRefs.Enqueue(reference);
        }

        public void Tick()
        {
            lock (releasedRefs)
                while (releasedRefs.Count > 0)
                    state.Unref(KeraLua.LuaRegistry.Index, releasedRefs.Dequeue());
        }

        public void GC()
        {
            Tick();
        }

        public void FullGc()
        {
            state.GarbageCollector(KeraLua.LuaGC.Collect, 0);
        }

        /// <summary>
        /// The state is closed at once, with no check for C# delegates still bound to Lua
        /// functions. xLua's Dispose instead throws an InvalidOperationException while such
        /// callbacks remain.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;
            state.Close();
            disposed = true;
            ObjectTranslatorPool.Instance.Remove(rawL);
            Lua.ForgetStates();
        }
    }
}
