// Stand-in for xLua's XLua.ObjectTranslator and ObjectTranslatorPool: C# objects live in Lua as userdata
// holding a slot number, with one metatable per type (a generated wrap's tables when there is one, reflection otherwise).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using XLua.LuaDLL;
using KLua = KeraLua.Lua;
using KType = KeraLua.LuaType;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();
        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();
        IntPtr lastL;
        ObjectTranslator last;

        public void Add(IntPtr L, ObjectTranslator translator)
        {
            translators[L] = translator;
        }

        public void Remove(IntPtr L)
        {
            translators.Remove(L);
            lastL = IntPtr.Zero;
            last = null;
        }

        public ObjectTranslator Find(IntPtr L)
        {
            if (L == lastL && last != null)
                return last;
            translators.TryGetValue(Lua.S(L).MainThread.Handle, out ObjectTranslator t);
            lastL = L;
            last = t;
            return t;
        }
    }

    public partial class ObjectTranslator
    {
        static readonly IntPtr Tag = Marshal.AllocHGlobal(1);
        static int scannedAssemblies = -1;
        static Dictionary<Type, MethodInfo> wrapRegisters = new Dictionary<Type, MethodInfo>();
        static Dictionary<Type, MethodInfo> bridgeCreators = new Dictionary<Type, MethodInfo>();
        static Type delegateBridgeType;
        static readonly Dictionary<string, Type> typeByName = new Dictionary<string, Type>();

        public readonly LuaEnv luaEnv;
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeSlots = new Stack<int>();
        readonly Dictionary<object, int> reverseMap = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<object, object> enumBoxes = new Dictionary<object, object>();
        readonly Dictionary<Type, int> typeMetaRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, Action<IntPtr>> delayWraps = new Dictionary<Type, Action<IntPtr>>();
        readonly Dictionary<lua_CSFunction, int> functionRefs = new Dictionary<lua_CSFunction, int>();
        readonly Dictionary<IntPtr, WeakReference<DelegateBridgeBase>> bridges = new Dictionary<IntPtr, WeakReference<DelegateBridgeBase>>();
        readonly int cacheRef;

        internal ObjectTranslator(LuaEnv env)
        {
            luaEnv = env;
            KLua s = env.state;
            s.NewTable();
            s.NewTable();
            s.PushString("v");
            s.SetField(-2, "__mode");
            s.SetMetaTable(-2);
            cacheRef = s.Ref(KeraLua.LuaRegistry.Index);
            ScanAssemblies();
            foreach (var w in wrapRegisters)
                DelayWrapLoader(w.Key, (Action<IntPtr>)Delegate.CreateDelegate(typeof(Action<IntPtr>), w.Value));
        }

        static IEnumerable<Type> TypesOf(Assembly asm)
        {
            if (asm.IsDynamic)
                return Type.EmptyTypes;
            try
            {
                return asm.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return Array.FindAll(e.Types, t => t != null);
            }
        }

        // Finds the generated wraps (XLua.CSObjectWrap.<TypeNameWithoutDots>Wrap.__Register), the interface
        // bridges (XLua.CSObjectWrap.*.__Create) and XLua.DelegateBridge in the loaded assemblies.
        static void ScanAssemblies()
        {
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            if (asms.Length == scannedAssemblies)
                return;
            scannedAssemblies = asms.Length;
            var wrapsByName = new Dictionary<string, MethodInfo>();
            var registers = new Dictionary<Type, MethodInfo>();
            var creators = new Dictionary<Type, MethodInfo>();
            foreach (Assembly asm in asms)
                foreach (Type t in TypesOf(asm))
                {
                    if (t.Namespace == "XLua.CSObjectWrap")
                    {
                        MethodInfo reg = t.GetMethod("__Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IntPtr) }, null);
                        if (reg != null && t.Name.EndsWith("Wrap"))
                            wrapsByName[t.Name.Substring(0, t.Name.Length - 4)] = reg;
                        MethodInfo create = t.GetMethod("__Create", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(int), typeof(LuaEnv) }, null);
                        if (create != null)
                            foreach (Type i in t.GetInterfaces())
                                if (i != typeof(IDisposable))
                                    creators[i] = create;
                    }
                    else if (t.FullName == "XLua.DelegateBridge" && t.IsSubclassOf(typeof(DelegateBridgeBase)))
                        delegateBridgeType = t;
                }
            var byShortName = new Dictionary<string, List<Type>>();
            if (wrapsByName.Count > 0)
                foreach (Assembly asm in asms)
                    foreach (Type t in TypesOf(asm))
                        if (t.FullName != null && !t.IsGenericTypeDefinition && t.Namespace != "XLua.CSObjectWrap")
                        {
                            if (wrapsByName.TryGetValue(t.FullName.Replace(".", "").Replace("+", ""), out MethodInfo reg))
                                registers[t] = reg;
                            else if (wrapsByName.ContainsKey(t.Name))
                                (byShortName.TryGetValue(t.Name, out var same) ? same : byShortName[t.Name] = new List<Type>()).Add(t);
                        }
            // A wrap named after the bare class name (QuestDataWrap for Garvora.Construct.QuestData) joins the one type of that name.
            foreach (var w in wrapsByName)
                if (!registers.ContainsValue(w.Value) && byShortName.TryGetValue(w.Key, out var types) && types.Count == 1)
                    registers[types[0]] = w.Value;
            wrapRegisters = registers;
            bridgeCreators = creators;
        }

        internal static Type FindType(string fullName)
        {
            lock (typeByName)
            {
                if (typeByName.TryGetValue(fullName, out Type found))
                    return found;
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type t = asm.GetType(fullName, false);
                    if (t != null)
                        return typeByName[fullName] = t;
                }
                return null;
            }
        }

        public void DelayWrapLoader(Type type, Action<IntPtr> loader)
        {
            delayWraps[type] = loader;
        }

        public bool TryDelayWrapLoader(IntPtr L, Type type)
        {
            if (!delayWraps.TryGetValue(type, out Action<IntPtr> loader))
                return false;
            delayWraps.Remove(type);
            int top = Lua.lua_gettop(L);
            loader(L);
            Lua.lua_settop(L, top);
            return true;
        }

        // Pushes f to Lua as a Lua function that raises the error marker f's trampoline may return.
        public void PushFunction(IntPtr L, lua_CSFunction f)
        {
            if (functionRefs.TryGetValue(f, out int r))
            {
                Lua.lua_getref(L, r);
                return;
            }
            KLua s = Lua.S(L);
            Lua.lua_getref(L, luaEnv.wrapRef);
            Lua.PushTrampoline(L, f);
            s.PCall(1, 1, 0);
            s.PushCopy(-1);
            functionRefs[f] = s.Ref(KeraLua.LuaRegistry.Index);
        }

        public void GetTypeMetatable(IntPtr L, Type type)
        {
            if (!typeMetaRefs.ContainsKey(type) && !(TryDelayWrapLoader(L, type) && typeMetaRefs.ContainsKey(type)))
            {
                Utils.BeginObjectRegister(type, L, this, 0, 0, 0, 0);
                Utils.EndObjectRegister(type, L, this, null, null, null, null, null);
            }
            Lua.lua_getref(L, typeMetaRefs[type]);
        }

        public void PushClassTable(IntPtr L, Type type)
        {
            if (!classRefs.ContainsKey(type) && !(TryDelayWrapLoader(L, type) && classRefs.ContainsKey(type)))
            {
                Utils.BeginClassRegister(type, L, null, 0, 0, 0);
                Utils.EndClassRegister(type, L, this);
            }
            Lua.lua_getref(L, classRefs[type]);
        }

        // Called with the new metatable on top.
        internal void FillObjectMeta(IntPtr L, Type type)
        {
            KLua s = Lua.S(L);
            s.PushLightUserData(Tag);
            s.PushBoolean(true);
            s.RawSet(-3);
            s.PushString("__gc");
            Lua.PushTrampoline(L, CollectObject);
            s.RawSet(-3);
            Utils.RegisterFunc(L, -1, "__tostring", ObjToString);
            Utils.RegisterFunc(L, -1, "__eq", Operator("op_Equality"));
            foreach (var op in operators)
                if (type.GetMember(op.Value, MemberTypes.Method, BindingFlags.Public | BindingFlags.Static).Length > 0 || (typeof(Delegate).IsAssignableFrom(type) && (op.Key == "__add" || op.Key == "__sub")))
                    Utils.RegisterFunc(L, -1, op.Key, Operator(op.Value));
            if (typeof(Delegate).IsAssignableFrom(type))
                Utils.RegisterFunc(L, -1, "__call", CallDelegate);
            if (typeof(ICollection).IsAssignableFrom(type))
                Utils.RegisterFunc(L, -1, "__len", CollectionLength);
        }

        // Stack: metatable, methods, getters, setters.
        internal void FinishObjectMeta(IntPtr L, Type type)
        {
            KLua s = Lua.S(L);
            int top = s.GetTop();
            Lua.lua_getref(L, luaEnv.metaRef);
            for (int i = top - 3; i <= top; i++)
                s.PushCopy(i);
            PushFunction(L, ObjIndex);
            PushFunction(L, ObjNewIndex);
            if (s.PCall(6, 0, 0) != KeraLua.LuaStatus.OK)
                luaEnv.ThrowExceptionFromError(top - 4);
            s.PushCopy(top - 3);
            typeMetaRefs[type] = s.Ref(KeraLua.LuaRegistry.Index);
            s.SetTop(top - 4);
        }

        // Stack: class table, its metatable, static getters, static setters.
        internal void FinishClass(IntPtr L, Type type)
        {
            KLua s = Lua.S(L);
            int top = s.GetTop();
            Lua.lua_getref(L, luaEnv.classRef);
            for (int i = top - 3; i <= top; i++)
                s.PushCopy(i);
            Push(L, type);
            PushFunction(L, ClsIndex);
            PushFunction(L, ClsNewIndex);
            PushFunction(L, Construct);
            if (s.PCall(8, 0, 0) != KeraLua.LuaStatus.OK)
                luaEnv.ThrowExceptionFromError(top - 4);
            s.PushCopy(top - 3);
            classRefs[type] = s.Ref(KeraLua.LuaRegistry.Index);
            s.SetTop(top - 4);
        }

        internal static int ImportType(IntPtr L)
        {
            Type t = FindType(Lua.lua_tostring(L, 1));
            if (t == null)
                return 0;
            ObjectTranslatorPool.Instance.Find(L).PushClassTable(L, t);
            return 1;
        }

        static int CollectObject(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            int index = Marshal.ReadInt32(Lua.S(L).ToUserData(1));
            object o = translator.objects[index];
            if (o != null && translator.reverseMap.TryGetValue(o, out int i) && i == index)
                translator.reverseMap.Remove(o);
            translator.objects[index] = null;
            translator.freeSlots.Push(index);
            return 0;
        }

        public void PushObject(IntPtr L, object o)
        {
            KLua s = Lua.S(L);
            bool byRef = !o.GetType().IsValueType;
            if (byRef && reverseMap.TryGetValue(o, out int old))
            {
                s.RawGetInteger(KeraLua.LuaRegistry.Index, cacheRef);
                if (s.RawGetInteger(-1, old) == KType.UserData)
                {
                    s.Remove(-2);
                    return;
                }
                s.Pop(2);
            }
            int index;
            if (freeSlots.Count > 0)
                index = freeSlots.Pop();
            else
            {
                index = objects.Count;
                objects.Add(null);
            }
            objects[index] = o;
            if (byRef)
                reverseMap[o] = index;
            Marshal.WriteInt32(s.NewUserData(4), index);
            GetTypeMetatable(L, o.GetType());
            s.SetMetaTable(-2);
            if (byRef)
            {
                s.RawGetInteger(KeraLua.LuaRegistry.Index, cacheRef);
                s.PushCopy(-2);
                s.RawSetInteger(-2, index);
                s.Pop(1);
            }
        }

        public void Push(IntPtr L, object o)
        {
            KLua s = Lua.S(L);
            switch (o)
            {
                case null:
                    s.PushNil();
                    break;
                case string str:
                    s.PushString(str);
                    break;
                case bool b:
                    s.PushBoolean(b);
                    break;
                case int or long or short or sbyte or byte or ushort or uint or char:
                    s.PushInteger(Convert.ToInt64(o));
                    break;
                case ulong ul:
                    s.PushInteger((long)ul);
                    break;
                // decimal is narrowed to a Lua float here, so digits beyond a double's precision
                // are lost. xLua instead keeps decimal values intact by pushing them as userdata.
                case double or float or decimal:
                    s.PushNumber(Convert.ToDouble(o));
                    break;
                case IntPtr p:
                    s.PushLightUserData(p);
                    break;
                case LuaBase lb:
                    lb.push(L);
                    break;
                case byte[] bytes:
                    s.PushBuffer(bytes);
                    break;
                case Enum:
                    if (!enumBoxes.TryGetValue(o, out object box))
                        enumBoxes[o] = box = o;
                    PushObject(L, box);
                    break;
                default:
                    PushObject(L, o);
                    break;
            }
        }

        public void PushAny(IntPtr L, object o)
        {
            Push(L, o);
        }

        public void PushByType<T>(IntPtr L, T o)
        {
            Push(L, o);
        }

        public object FastGetCSObj(IntPtr L, int idx)
        {
            KLua s = Lua.S(L);
            if (s.Type(idx) != KType.UserData || !s.GetMetaTable(idx))
                return null;
            s.PushLightUserData(Tag);
            bool ours = s.RawGet(-2) != KType.Nil;
            s.Pop(2);
            return ours ? objects[Marshal.ReadInt32(s.ToUserData(idx))] : null;
        }

        internal object[] PopValues(IntPtr L, int oldTop)
        {
            int n = Lua.lua_gettop(L) - oldTop;
            object[] ret = null;
            if (n > 0)
            {
                ret = new object[n];
                for (int i = 0; i < n; i++)
                    ret[i] = GetObject(L, oldTop + 1 + i, typeof(object));
            }
            Lua.lua_settop(L, oldTop);
            return ret;
        }

        public void Get<T>(IntPtr L, int index, out T v)
        {
            v = (T)GetObject(L, index, typeof(T));
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            return Score(L, index, typeof(T)) > 0;
        }

        public bool Assignable(IntPtr L, int index, Type type)
        {
            return Score(L, index, type) > 0;
        }

        public T[] GetParams<T>(IntPtr L, int index)
        {
            int top = Lua.lua_gettop(L);
            T[] ret = new T[Math.Max(0, top - index + 1)];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = (T)GetObject(L, index + i, typeof(T));
            return ret;
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return GetDelegate(L, index, typeof(T)) as T;
        }

        object ToNatural(IntPtr L, int idx)
        {
            KLua s = Lua.S(L);
            switch (s.Type(idx))
            {
                case KType.Number:
                    return s.IsInteger(idx) ? (object)s.ToInteger(idx) : s.ToNumber(idx);
                case KType.String:
                    return s.ToString(idx, false);
                case KType.Boolean:
                    return s.ToBoolean(idx);
                case KType.Table:
                    s.PushCopy(idx);
                    return new LuaTable(s.Ref(KeraLua.LuaRegistry.Index), luaEnv);
                case KType.Function:
                    s.PushCopy(idx);
                    return new LuaFunction(s.Ref(KeraLua.LuaRegistry.Index), luaEnv);
                case KType.UserData:
                    return FastGetCSObj(L, idx);
                case KType.LightUserData:
                    return s.ToUserData(idx);
                default:
                    return null;
            }
        }

        static bool IsNumeric(Type t)
        {
            return t.IsPrimitive && t != typeof(bool) && t != typeof(IntPtr) && t != typeof(UIntPtr) || t == typeof(decimal);
        }

        static bool IsIntegral(Type t)
        {
            return IsNumeric(t) && t != typeof(float) && t != typeof(double) && t != typeof(decimal);
        }

        public object GetObject(IntPtr L, int idx, Type type)
        {
            KLua s = Lua.S(L);
            idx = s.AbsIndex(idx);
            KType lt = s.Type(idx);
            if (type.IsByRef)
                type = type.GetElementType();
            Type under = Nullable.GetUnderlyingType(type);
            if (lt == KType.None || lt == KType.Nil)
                return type.IsValueType && under == null ? Activator.CreateInstance(type) : null;
            if (under != null)
                type = under;
            if (type == typeof(object))
                return ToNatural(L, idx);
            switch (lt)
            {
                case KType.Number:
                    if (type.IsEnum)
                        return Enum.ToObject(type, s.IsInteger(idx) ? s.ToInteger(idx) : (long)s.ToNumber(idx));
                    if (type == typeof(string))
                        return s.ToString(idx, false);
                    if (IsNumeric(type))
                    {
                        if (s.IsInteger(idx))
                            return Convert.ChangeType(s.ToInteger(idx), type);
                        double d = s.ToNumber(idx);
                        return Convert.ChangeType(IsIntegral(type) ? Math.Truncate(d) : d, type);
                    }
                    break;
                case KType.String:
                    if (type == typeof(string))
                        return s.ToString(idx, false);
                    if (type == typeof(byte[]))
                        return s.ToBuffer(idx, false);
                    if (type.IsEnum)
                        return Enum.Parse(type, s.ToString(idx, false));
                    break;
                case KType.Boolean:
                    if (type == typeof(bool))
                        return s.ToBoolean(idx);
                    break;
                case KType.Table:
                    if (type == typeof(LuaTable) || type == typeof(LuaBase))
                        return ToNatural(L, idx);
                    return TableTo(L, idx, type) ?? ToNatural(L, idx);
                case KType.Function:
                    if (type == typeof(LuaFunction) || type == typeof(LuaBase))
                        return ToNatural(L, idx);
                    if (typeof(Delegate).IsAssignableFrom(type))
                        return GetDelegate(L, idx, type);
                    break;
            }
            return ToNatural(L, idx);
        }

        object TableTo(IntPtr L, int idx, Type type)
        {
            KLua s = Lua.S(L);
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                int n = s.RawLen(idx);
                if (type.GetArrayRank() == 2)
                {
                    int m = 0;
                    for (int i = 1; i <= n; i++, s.Pop(1))
                        if (s.RawGetInteger(idx, i) == KType.Table)
                            m = Math.Max(m, s.RawLen(-1));
                    Array grid = Array.CreateInstance(et, n, m);
                    for (int i = 1; i <= n; i++, s.Pop(1))
                        if (s.RawGetInteger(idx, i) == KType.Table)
                            for (int j = 1; j <= s.RawLen(-1); j++, s.Pop(1))
                            {
                                s.RawGetInteger(-1, j);
                                grid.SetValue(GetObject(L, -1, et), i - 1, j - 1);
                            }
                    return grid;
                }
                Array arr = Array.CreateInstance(et, n);
                for (int i = 1; i <= n; i++, s.Pop(1))
                {
                    s.RawGetInteger(idx, i);
                    arr.SetValue(GetObject(L, -1, et), i - 1);
                }
                return arr;
            }
            if (type.IsGenericType)
            {
                Type def = type.GetGenericTypeDefinition();
                Type[] args = type.GetGenericArguments();
                if (def == typeof(List<>) || def == typeof(IList<>) || def == typeof(ICollection<>) || def == typeof(IEnumerable<>) || def == typeof(IReadOnlyList<>))
                {
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(args));
                    int n = s.RawLen(idx);
                    for (int i = 1; i <= n; i++, s.Pop(1))
                    {
                        s.RawGetInteger(idx, i);
                        list.Add(GetObject(L, -1, args[0]));
                    }
                    return list;
                }
                if (def == typeof(Dictionary<,>) || def == typeof(IDictionary<,>))
                {
                    IDictionary dict = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(args));
                    s.PushNil();
                    while (s.Next(idx))
                    {
                        s.PushCopy(-2);
                        if (Assignable(L, -1, args[0]) && Assignable(L, -2, args[1]))
                            dict[GetObject(L, -1, args[0])] = GetObject(L, -2, args[1]);
                        s.Pop(2);
                    }
                    return dict;
                }
            }
            if (type.IsInterface)
            {
                s.PushCopy(idx);
                int reference = s.Ref(KeraLua.LuaRegistry.Index);
                if (bridgeCreators.TryGetValue(type, out MethodInfo create))
                    return create.Invoke(null, new object[] { reference, luaEnv });
                return LuaInterfaceProxy.Create(type, new LuaTable(reference, luaEnv));
            }
            if (type == typeof(string) || typeof(Delegate).IsAssignableFrom(type) || type.IsAbstract || !type.IsValueType && type.GetConstructor(Type.EmptyTypes) == null)
                return null;
            object obj = Activator.CreateInstance(type);
            s.PushNil();
            while (s.Next(idx))
            {
                if (s.Type(-2) == KType.String)
                    SetMember(L, obj, type, s.ToString(-2, false), -1, false);
                s.Pop(1);
            }
            return obj;
        }

        // How well the Lua value at idx fits type: 0 = not at all, higher is closer.
        internal int Score(IntPtr L, int idx, Type type)
        {
            KLua s = Lua.S(L);
            if (type.IsByRef)
                type = type.GetElementType();
            Type under = Nullable.GetUnderlyingType(type);
            KType lt = s.Type(idx);
            if (lt == KType.None || lt == KType.Nil)
                return !type.IsValueType || under != null ? 1 : 0;
            if (under != null)
                type = under;
            if (type == typeof(object))
                return 1;
            switch (lt)
            {
                case KType.Number:
                    if (type.IsEnum)
                        return 2;
                    if (!IsNumeric(type))
                        return 0;
                    if (s.IsInteger(idx))
                        return type == typeof(int) || type == typeof(long) ? 4 : type == typeof(double) || type == typeof(float) ? 3 : 2;
                    return type == typeof(double) ? 4 : type == typeof(float) ? 3 : type == typeof(decimal) ? 2 : 0;
                case KType.String:
                    return type == typeof(string) ? 4 : type == typeof(byte[]) ? 2 : type.IsEnum ? 1 : 0;
                case KType.Boolean:
                    return type == typeof(bool) ? 4 : 0;
                case KType.Table:
                    if (type == typeof(LuaTable))
                        return 4;
                    if (type == typeof(LuaBase) || type.IsArray || type.IsInterface)
                        return 2;
                    if (type == typeof(string) || typeof(Delegate).IsAssignableFrom(type) || type.IsAbstract || type.IsPrimitive)
                        return 0;
                    return type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null ? 1 : 0;
                case KType.Function:
                    return type == typeof(LuaFunction) ? 4 : typeof(Delegate).IsAssignableFrom(type) ? 3 : type == typeof(LuaBase) ? 2 : 0;
                case KType.UserData:
                    object o = FastGetCSObj(L, idx);
                    return o == null ? 0 : o.GetType() == type ? 4 : type.IsInstanceOfType(o) ? 3 : 0;
                case KType.LightUserData:
                    return type == typeof(IntPtr) ? 4 : 0;
            }
            return 0;
        }

        public Delegate GetDelegate(IntPtr L, int idx, Type type)
        {
            KLua s = Lua.S(L);
            switch (s.Type(idx))
            {
                case KType.Function:
                    return CreateDelegateBridge(L, type, idx);
                case KType.UserData:
                    return FastGetCSObj(L, idx) as Delegate;
                default:
                    return null;
            }
        }

        // One bridge per Lua function; its delegates come from XLua.DelegateBridge's generated
        // methods when one matches, else from a compiled adapter over the function.
        public Delegate CreateDelegateBridge(IntPtr L, Type delegateType, int idx)
        {
            KLua s = Lua.S(L);
            IntPtr key = s.ToPointer(idx);
            if (!bridges.TryGetValue(key, out var weak) || !weak.TryGetTarget(out DelegateBridgeBase bridge))
            {
                s.PushCopy(idx);
                int reference = s.Ref(KeraLua.LuaRegistry.Index);
                bridge = delegateBridgeType != null
                    ? (DelegateBridgeBase)Activator.CreateInstance(delegateBridgeType, reference, luaEnv)
                    : new PlainDelegateBridge(reference, luaEnv);
                bridges[key] = new WeakReference<DelegateBridgeBase>(bridge);
            }
            if (bridge.delegates.TryGetValue(delegateType, out Delegate d))
                return d;
            d = bridge.GetDelegateByType(delegateType) ?? MatchGeneratedMethod(bridge, delegateType) ?? BuildDelegate(bridge, delegateType);
            bridge.delegates[delegateType] = d;
            return d;
        }
    }
}
