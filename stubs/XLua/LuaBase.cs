// Stand-in for xLua's XLua.LuaBase, LuaTable, LuaFunction and DelegateBridgeBase: C# handles on Lua values held by registry references.
using System;
using System.Collections.Generic;
using XLua.LuaDLL;

namespace XLua
{
    public abstract class LuaBase : IDisposable
    {
        protected bool disposed;
        protected int luaReference;
        protected LuaEnv luaEnv;

        public LuaBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
        }

        ~LuaBase()
        {
            Dispose(false);
        }

        public T Cast<T>()
        {
            IntPtr L = luaEnv.rawL;
            push(L);
            object v = luaEnv.translator.GetObject(L, -1, typeof(T));
            Lua.lua_pop(L, 1);
            return (T)v;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposeManagedResources)
        {
            if (disposed)
                return;
            disposed = true;
            luaEnv.ReleaseRef(luaReference, disposeManagedResources);
        }

        internal LuaEnv Env => luaEnv;

        internal void push(IntPtr L)
        {
            Lua.lua_getref(L, luaReference);
        }

        // Calls the referenced function (or, with method set, self[method](self, ...)) under the error handler.
        internal object[] CallRef(object[] args, Type[] returnTypes, string method = null)
        {
            IntPtr L = luaEnv.rawL;
            ObjectTranslator translator = luaEnv.translator;
            int oldTop = Lua.lua_gettop(L);
            int errFunc = Lua.load_error_func(L, luaEnv.errorFuncRef);
            Lua.lua_getref(L, luaReference);
            int n = args == null ? 0 : args.Length;
            if (method != null)
            {
                Lua.lua_pushstring(L, method);
                if (Lua.xlua_pgettable(L, -2) != 0)
                    luaEnv.ThrowExceptionFromError(oldTop);
                if (!Lua.lua_isfunction(L, -1))
                {
                    Lua.lua_pushstring(L, "no such function " + method);
                    luaEnv.ThrowExceptionFromError(oldTop);
                }
                Lua.lua_pushvalue(L, -2);
                Lua.lua_remove(L, -3);
                n++;
            }
            if (args != null)
                foreach (object a in args)
                    translator.Push(L, a);
            if (Lua.lua_pcall(L, n, returnTypes == null ? -1 : returnTypes.Length, errFunc) != 0)
                luaEnv.ThrowExceptionFromError(oldTop);
            Lua.lua_remove(L, errFunc);
            if (returnTypes == null)
                return translator.PopValues(L, oldTop);
            object[] ret = new object[returnTypes.Length];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = translator.GetObject(L, oldTop + 1 + i, returnTypes[i]);
            Lua.lua_settop(L, oldTop);
            return ret;
        }

        internal object CallForDelegate(object[] args, Type returnType)
        {
            if (returnType == typeof(void))
            {
                CallRef(args, Type.EmptyTypes);
                return null;
            }
            return CallRef(args, new[] { returnType })[0];
        }
    }

    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv) { }

        internal object GetAs(object key, Type type)
        {
            IntPtr L = luaEnv.rawL;
            int oldTop = Lua.lua_gettop(L);
            Lua.lua_getref(L, luaReference);
            luaEnv.translator.Push(L, key);
            if (Lua.xlua_pgettable(L, -2) != 0)
                luaEnv.ThrowExceptionFromError(oldTop);
            object v = luaEnv.translator.GetObject(L, -1, type);
            Lua.lua_settop(L, oldTop);
            return v;
        }

        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            value = (TValue)GetAs(key, typeof(TValue));
        }

        public TValue Get<TValue>(string key)
        {
            return (TValue)GetAs(key, typeof(TValue));
        }

        public TValue Get<TKey, TValue>(TKey key)
        {
            return (TValue)GetAs(key, typeof(TValue));
        }

        public bool ContainsKey<TKey>(TKey key)
        {
            return GetAs(key, typeof(object)) != null;
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            IntPtr L = luaEnv.rawL;
            int oldTop = Lua.lua_gettop(L);
            Lua.lua_getref(L, luaReference);
            luaEnv.translator.Push(L, key);
            luaEnv.translator.Push(L, value);
            if (Lua.xlua_psettable(L, -3) != 0)
                luaEnv.ThrowExceptionFromError(oldTop);
            Lua.lua_settop(L, oldTop);
        }

        // Leaves the value at the dotted path on top (nil when a step is nil); returns the old top.
        int PushPath(string[] keys, int count)
        {
            IntPtr L = luaEnv.rawL;
            int oldTop = Lua.lua_gettop(L);
            Lua.lua_getref(L, luaReference);
            for (int i = 0; i < count && !Lua.lua_isnil(L, -1); i++)
            {
                Lua.lua_pushstring(L, keys[i]);
                if (Lua.xlua_pgettable(L, -2) != 0)
                    luaEnv.ThrowExceptionFromError(oldTop);
                Lua.lua_remove(L, -2);
            }
            return oldTop;
        }

        public T GetInPath<T>(string path)
        {
            string[] keys = path.Split('.');
            int oldTop = PushPath(keys, keys.Length);
            object v = luaEnv.translator.GetObject(luaEnv.rawL, -1, typeof(T));
            Lua.lua_settop(luaEnv.rawL, oldTop);
            return (T)v;
        }

        public void SetInPath<T>(string path, T val)
        {
            IntPtr L = luaEnv.rawL;
            string[] keys = path.Split('.');
            int oldTop = PushPath(keys, keys.Length - 1);
            luaEnv.translator.Push(L, keys[keys.Length - 1]);
            luaEnv.translator.Push(L, val);
            if (Lua.xlua_psettable(L, -3) != 0)
                luaEnv.ThrowExceptionFromError(oldTop);
            Lua.lua_settop(L, oldTop);
        }

        public int Length
        {
            get
            {
                IntPtr L = luaEnv.rawL;
                Lua.lua_getref(L, luaReference);
                int n = Lua.S(L).RawLen(-1);
                Lua.lua_pop(L, 1);
                return n;
            }
        }

        public IEnumerable<object> GetKeys()
        {
            List<object> keys = new List<object>();
            ForEach<object, object>((k, v) => keys.Add(k));
            return keys;
        }

        /// <summary>
        /// This differs from xLua in two ways. xLua calls the action inside the lua_next loop and
        /// checks only that the key is assignable. This stub also skips pairs whose value is not
        /// assignable to TValue, and it runs the action only on the collected pairs, after the
        /// traversal has ended and the stack is restored.
        /// </summary>
        public void ForEach<TKey, TValue>(Action<TKey, TValue> action)
        {
            IntPtr L = luaEnv.rawL;
            ObjectTranslator translator = luaEnv.translator;
            List<KeyValuePair<TKey, TValue>> pairs = new List<KeyValuePair<TKey, TValue>>();
            int oldTop = Lua.lua_gettop(L);
            Lua.lua_getref(L, luaReference);
            Lua.S(L).PushNil();
            while (Lua.S(L).Next(-2))
            {
                if (translator.Assignable(L, -2, typeof(TKey)) && translator.Assignable(L, -1, typeof(TValue)))
                {
                    Lua.lua_pushvalue(L, -2);
                    pairs.Add(new KeyValuePair<TKey, TValue>((TKey)translator.GetObject(L, -1, typeof(TKey)), (TValue)translator.GetObject(L, -2, typeof(TValue))));
                    Lua.lua_pop(L, 1);
                }
                Lua.lua_pop(L, 1);
            }
            Lua.lua_settop(L, oldTop);
            foreach (var p in pairs)
                action(p.Key, p.Value);
        }

        public void SetMetaTable(LuaTable metaTable)
        {
            IntPtr L = luaEnv.rawL;
            push(L);
            metaTable.push(L);
            Lua.S(L).SetMetaTable(-2);
            Lua.lua_pop(L, 1);
        }

        public override string ToString()
        {
            return "table :" + luaReference;
        }
    }

    public class LuaFunction : LuaBase
    {
        public LuaFunction(int reference, LuaEnv luaenv) : base(reference, luaenv) { }

        public object[] Call(params object[] args)
        {
            return CallRef(args, null);
        }

        public object[] Call(object[] args, Type[] returnTypes)
        {
            return CallRef(args, returnTypes);
        }

        public override string ToString()
        {
            return "function :" + luaReference;
        }
    }

    public abstract class DelegateBridgeBase : LuaBase
    {
        protected int errorFuncRef;
        internal readonly Dictionary<Type, Delegate> delegates = new Dictionary<Type, Delegate>();

        public DelegateBridgeBase(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
            errorFuncRef = luaenv.errorFuncRef;
        }

        public virtual Delegate GetDelegateByType(Type type)
        {
            return null;
        }
    }

    sealed class PlainDelegateBridge : DelegateBridgeBase
    {
        public PlainDelegateBridge(int reference, LuaEnv luaenv) : base(reference, luaenv) { }
    }
}
