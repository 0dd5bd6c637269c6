/*
 * Lets a Lua table stand in for a C# IEnumerator. Each interface member fetches the field of the
 * same name from the Lua table held by the LuaBase registry reference. MoveNext and Reset call
 * that field as a method with the table as self, under an error handler. Current only reads the
 * field as a value. All three put the shared Lua stack back to its starting height whether they
 * succeed or fail.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using System.Collections;

    public class SystemCollectionsIEnumeratorBridge : LuaBase, IEnumerator
    {
        public SystemCollectionsIEnumeratorBridge(int reference, XLua.LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public static XLua.LuaBase __Create(int reference, XLua.LuaEnv luaenv)
        {
            return new SystemCollectionsIEnumeratorBridge(reference, luaenv);
        }

        public bool MoveNext()
        {
            IntPtr pointer = base.luaEnv.L;
            // The handler is pushed first and its stack index is returned, so num is the old top
            // plus one. For example, with 3 values already on the stack, num is 4, and num - 1 = 3
            // is the height restored on error and at the end.
            int num = XLua.LuaDLL.Lua.load_error_func(pointer, base.luaEnv.errorFuncRef);
            XLua.LuaDLL.Lua.lua_getref(pointer, base.luaReference);
            XLua.LuaDLL.Lua.xlua_pushasciistring(pointer, "MoveNext");
            // A nonzero result from the protected get means looking up the field raised an error.
            // Passing num - 1 restores the stack to its height before the call while turning the
            // message into an exception.
            if (XLua.LuaDLL.Lua.xlua_pgettable(pointer, -2) != 0)
            {
                base.luaEnv.ThrowExceptionFromError(num - 1);
            }
            if (!XLua.LuaDLL.Lua.lua_isfunction(pointer, -1))
            {
                XLua.LuaDLL.Lua.xlua_pushasciistring(pointer, "no such function MoveNext");
                base.luaEnv.ThrowExceptionFromError(num - 1);
            }
            // Copies the table above the function and removes the original below it, leaving
            // handler, function, table. This makes the call behave like the Lua call
            // obj:MoveNext().
            XLua.LuaDLL.Lua.lua_pushvalue(pointer, -2);
            XLua.LuaDLL.Lua.lua_remove(pointer, -3);
            if (XLua.LuaDLL.Lua.lua_pcall(pointer, 1, 1, num) != 0)
            {
                base.luaEnv.ThrowExceptionFromError(num - 1);
            }
            // The single requested result sits at num + 1, directly above the handler. nil and
            // false give false, and any other value gives true.
            bool flag = XLua.LuaDLL.Lua.lua_toboolean(pointer, num + 1);
            XLua.LuaDLL.Lua.lua_settop(pointer, num - 1);
            return flag;
        }

        public object Current
        {
            get
            {
                IntPtr pointer = base.luaEnv.L;
                // No handler is pushed here, so the current top itself is the height to restore on
                // error.
                int num = XLua.LuaDLL.Lua.lua_gettop(pointer);
                XLua.ObjectTranslator translator = base.luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(pointer, base.luaReference);
                XLua.LuaDLL.Lua.xlua_pushasciistring(pointer, "Current");
                if (XLua.LuaDLL.Lua.xlua_pgettable(pointer, -2) != 0)
                {
                    base.luaEnv.ThrowExceptionFromError(num);
                }
                object obj2 = translator.GetObject(pointer, -1, typeof(object));
                // Pops the field value and the table.
                XLua.LuaDLL.Lua.lua_pop(pointer, 2);
                return obj2;
            }
        }

        public void Reset()
        {
            IntPtr pointer = base.luaEnv.L;
            int num = XLua.LuaDLL.Lua.load_error_func(pointer, base.luaEnv.errorFuncRef);
            XLua.LuaDLL.Lua.lua_getref(pointer, base.luaReference);
            XLua.LuaDLL.Lua.xlua_pushasciistring(pointer, "Reset");
            if (XLua.LuaDLL.Lua.xlua_pgettable(pointer, -2) != 0)
            {
                base.luaEnv.ThrowExceptionFromError(num - 1);
            }
            if (!XLua.LuaDLL.Lua.lua_isfunction(pointer, -1))
            {
                XLua.LuaDLL.Lua.xlua_pushasciistring(pointer, "no such function Reset");
                base.luaEnv.ThrowExceptionFromError(num - 1);
            }
            XLua.LuaDLL.Lua.lua_pushvalue(pointer, -2);
            XLua.LuaDLL.Lua.lua_remove(pointer, -3);
            // No results are requested, so the settop below only has to drop the handler.
            if (XLua.LuaDLL.Lua.lua_pcall(pointer, 1, 0, num) != 0)
            {
                base.luaEnv.ThrowExceptionFromError(num - 1);
            }
            XLua.LuaDLL.Lua.lua_settop(pointer, num - 1);
        }
    }
}
