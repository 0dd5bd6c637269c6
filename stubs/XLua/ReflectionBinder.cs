// Stand-in for xLua's reflection binding (its "ReflectionUse" path): members of C# types that have no
// generated wrap, reached by name from Lua, with overloads picked by the Lua arguments' count and types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.ExceptionServices;
using XLua.LuaDLL;
using KType = KeraLua.LuaType;

namespace XLua
{
    public partial class ObjectTranslator
    {
        const BindingFlags InstanceFlags = BindingFlags.Public | BindingFlags.Instance;
        const BindingFlags StaticFlags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        static readonly Dictionary<(Type, string, bool), lua_CSFunction> methodFunctions = new Dictionary<(Type, string, bool), lua_CSFunction>();
        static readonly Dictionary<string, lua_CSFunction> operatorFunctions = new Dictionary<string, lua_CSFunction>();
        static readonly Dictionary<string, string> operators = new Dictionary<string, string>
        {
            { "__add", "op_Addition" }, { "__sub", "op_Subtraction" }, { "__mul", "op_Multiply" }, { "__div", "op_Division" },
            { "__mod", "op_Modulus" }, { "__unm", "op_UnaryNegation" }, { "__lt", "op_LessThan" }, { "__le", "op_LessThanOrEqual" },
        };

        static ObjectTranslator T(IntPtr L) => ObjectTranslatorPool.Instance.Find(L);

        static lua_CSFunction MethodFunction(Type type, string name, bool isStatic)
        {
            lock (methodFunctions)
            {
                if (methodFunctions.TryGetValue((type, name, isStatic), out lua_CSFunction f))
                    return f;
                MethodBase[] methods = type.GetMember(name, MemberTypes.Method, isStatic ? StaticFlags : InstanceFlags)
                    .Cast<MethodInfo>().Where(m => !m.ContainsGenericParameters).ToArray();
                f = isStatic
                    ? L => T(L).CallBest(L, methods, 1, null)
                    : L => T(L).CallBest(L, methods, 2, T(L).FastGetCSObj(L, 1));
                return methodFunctions[(type, name, isStatic)] = f;
            }
        }

        // __index fallback of object metatables: (obj, key, methods cache table).
        static int ObjIndex(IntPtr L)
        {
            ObjectTranslator translator = T(L);
            var s = Lua.S(L);
            object obj = translator.FastGetCSObj(L, 1);
            if (obj == null)
                return Lua.luaL_error(L, "not a C# object");
            Type type = obj.GetType();
            if (s.Type(2) == KType.String)
            {
                string name = s.ToString(2, false);
                MemberInfo member = type.GetMember(name, MemberTypes.Method | MemberTypes.Property | MemberTypes.Field, InstanceFlags).FirstOrDefault();
                switch (member)
                {
                    case MethodInfo:
                        translator.PushFunction(L, MethodFunction(type, name, false));
                        s.PushCopy(2);
                        s.PushCopy(-2);
                        s.RawSet(3);
                        return 1;
                    case PropertyInfo pi when pi.GetIndexParameters().Length == 0:
                        translator.Push(L, pi.GetValue(obj));
                        return 1;
                    case FieldInfo fi:
                        translator.Push(L, fi.GetValue(obj));
                        return 1;
                }
            }
            if (obj is Array arr && s.IsNumber(2))
            {
                int i = Lua.xlua_tointeger(L, 2);
                // An index outside the array gives nil in this stub, unlike xLua's array indexer,
                // which raises a Lua error that names the index and the array length.
                translator.Push(L, i >= 0 && i < arr.Length ? arr.GetValue(i) : null);
                return 1;
            }
            PropertyInfo indexer = type.GetProperties(InstanceFlags).FirstOrDefault(p => p.GetIndexParameters().Length == 1 && translator.Assignable(L, 2, p.GetIndexParameters()[0].ParameterType));
            if (indexer != null && s.Type(2) != KType.String)
            {
                translator.Push(L, Invoke(() => indexer.GetValue(obj, new[] { translator.GetObject(L, 2, indexer.GetIndexParameters()[0].ParameterType) })));
                return 1;
            }
            s.PushNil();
            return 1;
        }

        // __newindex fallback of object metatables: (obj, key, value).
        static int ObjNewIndex(IntPtr L)
        {
            ObjectTranslator translator = T(L);
            var s = Lua.S(L);
            object obj = translator.FastGetCSObj(L, 1);
            if (obj == null)
                return Lua.luaL_error(L, "not a C# object");
            Type type = obj.GetType();
            if (s.Type(2) == KType.String && translator.SetMember(L, obj, type, s.ToString(2, false), 3, false))
                return 0;
            if (obj is Array arr && s.IsNumber(2))
            {
                arr.SetValue(translator.GetObject(L, 3, type.GetElementType()), Lua.xlua_tointeger(L, 2));
                return 0;
            }
            PropertyInfo indexer = type.GetProperties(InstanceFlags).FirstOrDefault(p => p.GetIndexParameters().Length == 1 && p.CanWrite && translator.Assignable(L, 2, p.GetIndexParameters()[0].ParameterType));
            if (indexer != null && s.Type(2) != KType.String)
            {
                indexer.SetValue(obj, translator.GetObject(L, 3, indexer.PropertyType), new[] { translator.GetObject(L, 2, indexer.GetIndexParameters()[0].ParameterType) });
                return 0;
            }
            return Lua.luaL_error(L, "no such member " + s.ToString(2, false) + " in " + type.FullName);
        }

        internal bool SetMember(IntPtr L, object target, Type type, string name, int valueIdx, bool isStatic)
        {
            MemberInfo member = type.GetMember(name, MemberTypes.Property | MemberTypes.Field, isStatic ? StaticFlags : InstanceFlags).FirstOrDefault();
            if (member is PropertyInfo pi && pi.CanWrite)
                Invoke(() => { pi.SetValue(target, GetObject(L, valueIdx, pi.PropertyType)); return null; });
            else if (member is FieldInfo fi && !fi.IsLiteral && !fi.IsInitOnly)
                fi.SetValue(target, GetObject(L, valueIdx, fi.FieldType));
            else
                return false;
            return true;
        }

        // __index fallback of class tables: (System.Type, key, class table).
        static int ClsIndex(IntPtr L)
        {
            ObjectTranslator translator = T(L);
            var s = Lua.S(L);
            Type type = (Type)translator.FastGetCSObj(L, 1);
            string name = s.Type(2) == KType.String ? s.ToString(2, false) : null;
            MemberInfo member = name == null ? null : type.GetMember(name, MemberTypes.Method | MemberTypes.Property | MemberTypes.Field, StaticFlags).FirstOrDefault();
            switch (member)
            {
                case MethodInfo:
                    translator.PushFunction(L, MethodFunction(type, name, true));
                    break;
                case PropertyInfo pi when pi.GetIndexParameters().Length == 0:
                    translator.Push(L, Invoke(() => pi.GetValue(null)));
                    return 1;
                case FieldInfo fi:
                    translator.Push(L, fi.GetValue(null));
                    return 1;
                default:
                    Type nested = name == null ? null : type.GetNestedType(name, BindingFlags.Public);
                    if (nested == null)
                    {
                        s.PushNil();
                        return 1;
                    }
                    translator.PushClassTable(L, nested);
                    break;
            }
            s.PushCopy(2);
            s.PushCopy(-2);
            s.RawSet(3);
            return 1;
        }

        // __newindex fallback of class tables: (System.Type, key, value).
        static int ClsNewIndex(IntPtr L)
        {
            ObjectTranslator translator = T(L);
            Type type = (Type)translator.FastGetCSObj(L, 1);
            string name = Lua.lua_tostring(L, 2);
            if (name != null && translator.SetMember(L, null, type, name, 3, true))
                return 0;
            return Lua.luaL_error(L, "no such static member " + name + " in " + type.FullName);
        }

        // __call of class tables without a generated creator: (class table, args...).
        static int Construct(IntPtr L)
        {
            ObjectTranslator translator = T(L);
            var s = Lua.S(L);
            s.GetField(1, "UnderlyingSystemType");
            Type type = (Type)translator.FastGetCSObj(L, -1);
            s.Pop(1);
            if (type.IsValueType && s.GetTop() == 1)
            {
                translator.Push(L, Activator.CreateInstance(type));
                return 1;
            }
            return translator.CallBest(L, type.GetConstructors(), 2, null);
        }

        static int CallDelegate(IntPtr L)
        {
            Delegate d = (Delegate)T(L).FastGetCSObj(L, 1);
            return T(L).CallBest(L, new MethodBase[] { d.GetType().GetMethod("Invoke") }, 2, d);
        }

        static int CollectionLength(IntPtr L)
        {
            Lua.xlua_pushinteger(L, ((ICollection)T(L).FastGetCSObj(L, 1)).Count);
            return 1;
        }

        static int ObjToString(IntPtr L)
        {
            Lua.lua_pushstring(L, T(L).FastGetCSObj(L, 1)?.ToString());
            return 1;
        }

        static lua_CSFunction Operator(string name)
        {
            lock (operatorFunctions)
            {
                if (operatorFunctions.TryGetValue(name, out lua_CSFunction f))
                    return f;
                return operatorFunctions[name] = L =>
                {
                    ObjectTranslator translator = T(L);
                    object a = translator.FastGetCSObj(L, 1), b = translator.FastGetCSObj(L, 2);
                    Type type = (a ?? b).GetType();
                    if (a is Delegate || b is Delegate)
                    {
                        if (name == "op_Equality")
                        {
                            Lua.lua_pushboolean(L, Equals(a, b));
                            return 1;
                        }
                        Delegate x = translator.GetDelegate(L, 1, type), y = translator.GetDelegate(L, 2, type);
                        translator.Push(L, name == "op_Addition" ? Delegate.Combine(x, y) : Delegate.Remove(x, y));
                        return 1;
                    }
                    if (name == "op_UnaryNegation")
                        Lua.lua_settop(L, 1);
                    var candidates = type.GetMember(name, MemberTypes.Method, BindingFlags.Public | BindingFlags.Static).Cast<MethodBase>();
                    if (b != null && b.GetType() != type)
                        candidates = candidates.Concat(b.GetType().GetMember(name, MemberTypes.Method, BindingFlags.Public | BindingFlags.Static).Cast<MethodBase>());
                    MethodBase[] ms = candidates.ToArray();
                    if (ms.Length == 0 && name == "op_Equality")
                    {
                        Lua.lua_pushboolean(L, Equals(a, b));
                        return 1;
                    }
                    return translator.CallBest(L, ms, 1, null);
                };
            }
        }

        static object Invoke(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e)
            {
                // Here a TargetInvocationException from reflection is rethrown as its inner C#
                // exception; xLua's reflection wraps catch it and raise a Lua error carrying the
                // inner exception's message and stack instead.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static bool IsOut(ParameterInfo p) => p.IsOut && !p.IsIn && p.ParameterType.IsByRef;

        static bool IsParams(ParameterInfo[] ps, int i) => i == ps.Length - 1 && ps[i].IsDefined(typeof(ParamArrayAttribute));

        // Score of m for the n Lua arguments from first on; -1 when they do not fit.
        int Match(IntPtr L, MethodBase m, int first, int n)
        {
            ParameterInfo[] ps = m.GetParameters();
            int score = 1, li = 0;
            for (int i = 0; i < ps.Length; i++)
            {
                if (IsOut(ps[i]))
                    continue;
                if (IsParams(ps, i) && !(li == n - 1 && Score(L, first + li, ps[i].ParameterType) > 0))
                {
                    for (; li < n; li++)
                    {
                        int sc = Score(L, first + li, ps[i].ParameterType.GetElementType());
                        if (sc == 0)
                            return -1;
                        score += sc;
                    }
                    continue;
                }
                if (li >= n)
                {
                    if (ps[i].IsOptional)
                        continue;
                    return -1;
                }
                int scr = Score(L, first + li, ps[i].ParameterType);
                if (scr == 0)
                    return -1;
                score += scr;
                li++;
            }
            return li < n ? -1 : score;
        }

        // Calls the best fitting of methods with the Lua arguments from first on; pushes the result, then ref/out values.
        internal int CallBest(IntPtr L, MethodBase[] methods, int first, object target)
        {
            int n = Lua.lua_gettop(L) - first + 1;
            MethodBase best = null;
            int bestScore = -1;
            // The overload with the highest Match score wins, and a tie goes to the earlier one;
            // xLua instead calls the first overload whose argument check passes.
            foreach (MethodBase m in methods)
            {
                int sc = Match(L, m, first, n);
                if (sc > bestScore)
                {
                    best = m;
                    bestScore = sc;
                }
            }
            if (best == null)
                return Lua.luaL_error(L, "invalid arguments to " + (methods.Length > 0 ? methods[0].DeclaringType.FullName + "." + methods[0].Name : "method"));
            ParameterInfo[] ps = best.GetParameters();
            object[] args = new object[ps.Length];
            int li = 0;
            for (int i = 0; i < ps.Length; i++)
            {
                Type pt = ps[i].ParameterType.IsByRef ? ps[i].ParameterType.GetElementType() : ps[i].ParameterType;
                if (IsOut(ps[i]))
                    args[i] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                else if (IsParams(ps, i) && !(li == n - 1 && Score(L, first + li, pt) > 0))
                {
                    Array rest = Array.CreateInstance(pt.GetElementType(), Math.Max(0, n - li));
                    for (int j = 0; li < n; li++, j++)
                        rest.SetValue(GetObject(L, first + li, pt.GetElementType()), j);
                    args[i] = rest;
                }
                else if (li < n)
                    args[i] = GetObject(L, first + li++, pt);
                else
                    args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : pt.IsValueType ? Activator.CreateInstance(pt) : null;
            }
            object ret = Invoke(() => best is ConstructorInfo ci ? ci.Invoke(args) : best.Invoke(target, args));
            int count = 0;
            if (best is ConstructorInfo || ((MethodInfo)best).ReturnType != typeof(void))
            {
                Push(L, ret);
                count++;
            }
            for (int i = 0; i < ps.Length; i++)
                if (ps[i].ParameterType.IsByRef)
                {
                    Push(L, args[i]);
                    count++;
                }
            return count;
        }

        // xLua's fallback: a generated __Gen_Delegate_Imp* method whose signature is the delegate's.
        static Delegate MatchGeneratedMethod(DelegateBridgeBase bridge, Type delegateType)
        {
            MethodInfo invoke = delegateType.GetMethod("Invoke");
            Type[] pts = invoke.GetParameters().Select(p => p.ParameterType).ToArray();
            foreach (MethodInfo m in bridge.GetType().GetMethods(InstanceFlags))
                if (m.Name.StartsWith("__Gen_Delegate_Imp") && m.ReturnType == invoke.ReturnType && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(pts))
                    return Delegate.CreateDelegate(delegateType, bridge, m);
            return null;
        }

        static Delegate BuildDelegate(DelegateBridgeBase bridge, Type delegateType)
        {
            MethodInfo invoke = delegateType.GetMethod("Invoke");
            ParameterExpression[] ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            if (ps.Any(p => p.IsByRef))
                throw new InvalidCastException("This type must add to CSharpCallLua: " + delegateType);
            Expression call = Expression.Call(Expression.Constant(bridge, typeof(LuaBase)), typeof(LuaBase).GetMethod(nameof(LuaBase.CallForDelegate), BindingFlags.NonPublic | BindingFlags.Instance),
                Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))), Expression.Constant(invoke.ReturnType, typeof(Type)));
            Expression body = invoke.ReturnType == typeof(void) ? call : Expression.Convert(call, invoke.ReturnType);
            return Expression.Lambda(delegateType, body, ps).Compile();
        }
    }

    // A [CSharpCallLua] interface over a Lua table: properties are table fields, methods are called as table:Method(...).
    public class LuaInterfaceProxy : DispatchProxy
    {
        LuaTable table;

        internal static object Create(Type type, LuaTable table)
        {
            object proxy = DispatchProxy.Create(type, typeof(LuaInterfaceProxy));
            ((LuaInterfaceProxy)proxy).table = table;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            if (method.IsSpecialName && method.Name.StartsWith("get_"))
                return table.GetAs(method.Name.Substring(4), method.ReturnType);
            if (method.IsSpecialName && method.Name.StartsWith("set_"))
            {
                table.Set(method.Name.Substring(4), args[0]);
                return null;
            }
            if (method.ReturnType == typeof(void))
            {
                table.CallRef(args, Type.EmptyTypes, method.Name);
                return null;
            }
            return table.CallRef(args, new[] { method.ReturnType }, method.Name)[0];
        }
    }
}
