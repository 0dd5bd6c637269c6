// Stand-in for xLua's XLua.Utils: the registration helpers that the generated wraps' __Register call.
using System;
using XLua.LuaDLL;

namespace XLua
{
    public static class Utils
    {
        public const int OBJ_META_IDX = -4;
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;
        public const int CLS_IDX = -4;
        public const int CLS_META_IDX = -3;
        public const int CLS_GETTER_IDX = -2;
        public const int CLS_SETTER_IDX = -1;

        // Pushes the type's metatable, then its method, getter and setter tables.
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
        {
            var s = Lua.S(L);
            // This stub always makes a new metatable and ignores type_id; xLua reuses the registry
            // metatable named by the type's full name.
            s.CreateTable(0, meta_count + 8);
            translator.FillObjectMeta(L, type);
            s.CreateTable(0, method_count);
            s.CreateTable(0, getter_count);
            s.CreateTable(0, setter_count);
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer, lua_CSFunction csNewIndexer, Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
            // This stub ignores the indexer, base-type and array arguments, whereas xLua builds
            // __index and __newindex from them.
            translator.FinishObjectMeta(L, type);
        }

        // Pushes the class table, its metatable, then the static getter and setter tables.
        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
        {
            var s = Lua.S(L);
            s.CreateTable(0, class_field_count);
            s.CreateTable(0, 3);
            if (creator != null)
                RegisterFunc(L, -1, "__call", creator);
            s.CreateTable(0, static_getter_count);
            s.CreateTable(0, static_setter_count);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            translator.FinishClass(L, type);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            var s = Lua.S(L);
            idx = s.AbsIndex(idx);
            s.PushString(name);
            ObjectTranslatorPool.Instance.Find(L).PushFunction(L, func);
            s.RawSet(idx);
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            var s = Lua.S(L);
            idx = s.AbsIndex(idx);
            s.PushString(name);
            translator.Push(L, obj);
            s.RawSet(idx);
        }

        // Pushes the class table of type (the value of CS.<full name>).
        public static void LoadCSTable(IntPtr L, Type type)
        {
            ObjectTranslatorPool.Instance.Find(L).PushClassTable(L, type);
        }
    }
}
