/*
 * Exposes TimerUtility to Lua through xLua. __Register fills the instance method table and the
 * class table (constructor, a static Instance getter, and a sCurrentTimerName getter and setter),
 * binding each Lua name to one static callback. Each callback looks up the ObjectTranslator for
 * the Lua state and reads arguments from fixed stack slots. For instance methods, slot 1 holds the
 * TimerUtility receiver and the arguments start at slot 2. The callback converts those values to
 * C# types, calls the matching TimerUtility member, and returns how many values it pushed back to
 * Lua.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;
    using LuaAPI = XLua.LuaDLL.Lua;

    public class TimerUtilityWrap
    {
        /// <summary>
        /// Each field caches the delegate for one callback. The native Lua side only keeps a
        /// function pointer, so the static field keeps the delegate reachable and stops the garbage
        /// collector from freeing it while Lua can still call it.
        /// </summary>
        static XLua.LuaDLL.lua_CSFunction luaAddFunc, luaAddLogicFunc, luaAddFrameLogicFunc, luaAddAnimatorOverFunc, addFunc, addNextFrameFunc, addDelayFunc, addDelayLogicFunc, cancelFunc, isTimerExistFunc, pauseFunc, resumeFunc, cancelAllTimersFunc, cancelAllLogicTimersFunc, updateFunc, updateLogicFunc, createInstanceFunc, getInstanceFunc, getCurrentTimerNameFunc, setCurrentTimerNameFunc;
        public TimerUtilityWrap()
        {
        }

        /// <summary>
        /// Must run for a Lua state before Lua code can call TimerUtility members by name. It
        /// registers instance methods first and closes that block with EndObjectRegister, then
        /// opens the class block for the constructor and static members.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            // The translator is per Lua state. It maps C# objects to Lua values and back, and
            // every callback below fetches it the same way.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type luaTypeVal1 = typeof(TimerUtility);
            // The 16 equals the number of RegisterFunc calls between this line and
            // EndObjectRegister. Adding or removing an instance method without changing this count
            // leaves the two out of step.
            Utils.BeginObjectRegister(luaTypeVal1, L, translator, 0, 16, 0, 0, -1);
            // The ?? creates the delegate only when the field is still null. A later __Register
            // call, for example on another Lua state, reuses the same cached delegate instead of
            // allocating a new one.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LuaAdd", luaAddFunc ?? (luaAddFunc = new XLua.LuaDLL.lua_CSFunction(_m_LuaAdd)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LuaAddLogic", luaAddLogicFunc ?? (luaAddLogicFunc = new XLua.LuaDLL.lua_CSFunction(_m_LuaAddLogic)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LuaAddFrameLogic", luaAddFrameLogicFunc ?? (luaAddFrameLogicFunc = new XLua.LuaDLL.lua_CSFunction(_m_LuaAddFrameLogic)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LuaAddAnimatorOver", luaAddAnimatorOverFunc ?? (luaAddAnimatorOverFunc = new XLua.LuaDLL.lua_CSFunction(_m_LuaAddAnimatorOver)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Add", addFunc ?? (addFunc = new XLua.LuaDLL.lua_CSFunction(_m_Add)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddNextFrame", addNextFrameFunc ?? (addNextFrameFunc = new XLua.LuaDLL.lua_CSFunction(_m_AddNextFrame)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddDelay", addDelayFunc ?? (addDelayFunc = new XLua.LuaDLL.lua_CSFunction(_m_AddDelay)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddDelayLogic", addDelayLogicFunc ?? (addDelayLogicFunc = new XLua.LuaDLL.lua_CSFunction(_m_AddDelayLogic)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Cancel", cancelFunc ?? (cancelFunc = new XLua.LuaDLL.lua_CSFunction(_m_Cancel)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsTimerExist", isTimerExistFunc ?? (isTimerExistFunc = new XLua.LuaDLL.lua_CSFunction(_m_IsTimerExist)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Pause", pauseFunc ?? (pauseFunc = new XLua.LuaDLL.lua_CSFunction(_m_Pause)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Resume", resumeFunc ?? (resumeFunc = new XLua.LuaDLL.lua_CSFunction(_m_Resume)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "CancelAllTimers", cancelAllTimersFunc ?? (cancelAllTimersFunc = new XLua.LuaDLL.lua_CSFunction(_m_CancelAllTimers)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "CancelAllLogicTimers", cancelAllLogicTimersFunc ?? (cancelAllLogicTimersFunc = new XLua.LuaDLL.lua_CSFunction(_m_CancelAllLogicTimers)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Update", updateFunc ?? (updateFunc = new XLua.LuaDLL.lua_CSFunction(_m_Update)));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateLogic", updateLogicFunc ?? (updateLogicFunc = new XLua.LuaDLL.lua_CSFunction(_m_UpdateLogic)));
            Utils.EndObjectRegister(luaTypeVal1, L, translator, null, null, null, null, null);

            // __CreateInstance becomes the constructor for the class table. The 2 and 1 match the
            // two getters and the one setter registered below.
            Utils.BeginClassRegister(luaTypeVal1, L, createInstanceFunc ?? (createInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance)), 1, 2, 1);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Instance", getInstanceFunc ?? (getInstanceFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_Instance)));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "sCurrentTimerName", getCurrentTimerNameFunc ?? (getCurrentTimerNameFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_sCurrentTimerName)));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "sCurrentTimerName", setCurrentTimerNameFunc ?? (setCurrentTimerNameFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_sCurrentTimerName)));
            Utils.EndClassRegister(luaTypeVal1, L, translator);
        }

        /// <summary>
        /// The attribute lets native Lua call this static method on ahead-of-time compiled
        /// platforms. Every callback in this class carries it for the same reason.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int luaTopVal1 = XLua.LuaDLL.Lua.lua_gettop(L);
                // The constructor takes no Lua arguments beyond the single value already on the
                // stack. Any other stack size skips this branch and reaches the invalid-arguments
                // error at the end.
                if (luaTopVal1 == 1)
                {
                    TimerUtility csTypeVal1 = new TimerUtility();
                    // Pushes the new object as userdata and returns 1, so Lua receives exactly one
                    // value, the new instance.
                    translator.Push(L, csTypeVal1);
                    return 1;
                }
            }
            catch (System.Exception e)
            {
                // Converts any C# exception into a Lua error whose text is "c# exception:"
                // followed by the exception's ToString output. The exception therefore never
                // crosses the native boundary.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            // Reached only when the stack size is not 1. It raises a Lua error instead of
            // returning a value.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to TimerUtility constructor!");
        }

        /// <summary>
        /// Binds LuaAdd positionally with no count or type check. Slot 2 is the name, slot 3 a
        /// number, slot 4 an integer, slots 5 and 6 Lua functions, slots 7 and 8 booleans, and slot
        /// 9 a GameObject. For example, t:LuaAdd("fade", 0.5, 3, f, g, true, false, go) passes
        /// "fade", 0.5f, 3, f, g, true, false and go in that order.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LuaAdd(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                System.String argName0 = LuaAPI.lua_tostring(L, 2);
                // lua_tonumber returns a double, and the cast narrows it to float. Values that
                // need more precision than a float has are rounded before TimerUtility sees them.
                System.Single argValue1 = (float)LuaAPI.lua_tonumber(L, 3);
                System.Int32 argValue2 = LuaAPI.xlua_tointeger(L, 4);
                XLua.LuaFunction argValue3 = (XLua.LuaFunction)translator.GetObject(L, 5, typeof(XLua.LuaFunction));
                XLua.LuaFunction argValue4 = (XLua.LuaFunction)translator.GetObject(L, 6, typeof(XLua.LuaFunction));
                // lua_toboolean follows Lua truthiness. Only nil and false give false, so a
                // missing trailing argument arrives as false, while 0 or an empty string arrives
                // as true.
                System.Boolean argValue5 = LuaAPI.lua_toboolean(L, 7);
                System.Boolean argValue6 = LuaAPI.lua_toboolean(L, 8);
                UnityEngine.GameObject argValue7 = (UnityEngine.GameObject)translator.GetObject(L, 9, typeof(UnityEngine.GameObject));

                // The C# method returns nothing, so nothing is pushed and the callback reports 0
                // results.
                csTypeVal1.LuaAdd(argName0, argValue1, argValue2, argValue3, argValue4, argValue5, argValue6, argValue7);

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// Uses the same slot layout as LuaAdd through slot 9 and adds one more Lua-truthiness
        /// boolean in slot 10. The arguments are forwarded to LuaAddLogic in the same order.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LuaAddLogic(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                System.String argName0 = LuaAPI.lua_tostring(L, 2);
                System.Single argValue1 = (float)LuaAPI.lua_tonumber(L, 3);
                System.Int32 argValue2 = LuaAPI.xlua_tointeger(L, 4);
                XLua.LuaFunction argValue3 = (XLua.LuaFunction)translator.GetObject(L, 5, typeof(XLua.LuaFunction));
                XLua.LuaFunction argValue4 = (XLua.LuaFunction)translator.GetObject(L, 6, typeof(XLua.LuaFunction));
                System.Boolean argValue5 = LuaAPI.lua_toboolean(L, 7);
                System.Boolean argValue6 = LuaAPI.lua_toboolean(L, 8);
                UnityEngine.GameObject argValue7 = (UnityEngine.GameObject)translator.GetObject(L, 9, typeof(UnityEngine.GameObject));
                System.Boolean argValue8 = LuaAPI.lua_toboolean(L, 10);

                csTypeVal1.LuaAddLogic(argName0, argValue1, argValue2, argValue3, argValue4, argValue5, argValue6, argValue7, argValue8);

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// Matches the LuaAddLogic layout except that slot 3 is read with xlua_tointeger instead of
        /// as a float.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LuaAddFrameLogic(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                System.String argName0 = LuaAPI.lua_tostring(L, 2);
                System.Int32 argValue1 = LuaAPI.xlua_tointeger(L, 3);
                System.Int32 argValue2 = LuaAPI.xlua_tointeger(L, 4);
                XLua.LuaFunction argValue3 = (XLua.LuaFunction)translator.GetObject(L, 5, typeof(XLua.LuaFunction));
                XLua.LuaFunction argValue4 = (XLua.LuaFunction)translator.GetObject(L, 6, typeof(XLua.LuaFunction));
                System.Boolean argValue5 = LuaAPI.lua_toboolean(L, 7);
                System.Boolean argValue6 = LuaAPI.lua_toboolean(L, 8);
                UnityEngine.GameObject argValue7 = (UnityEngine.GameObject)translator.GetObject(L, 9, typeof(UnityEngine.GameObject));
                System.Boolean argValue8 = LuaAPI.lua_toboolean(L, 10);

                csTypeVal1.LuaAddFrameLogic(argName0, argValue1, argValue2, argValue3, argValue4, argValue5, argValue6, argValue7, argValue8);

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// Reads four arguments after the receiver: a name, an Animator in slot 3, a Lua function
        /// in slot 4 and a GameObject in slot 5. No count or type check happens before the call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LuaAddAnimatorOver(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                System.String argName0 = LuaAPI.lua_tostring(L, 2);
                UnityEngine.Animator argValue1 = (UnityEngine.Animator)translator.GetObject(L, 3, typeof(UnityEngine.Animator));
                XLua.LuaFunction argValue2 = (XLua.LuaFunction)translator.GetObject(L, 4, typeof(XLua.LuaFunction));
                UnityEngine.GameObject argValue3 = (UnityEngine.GameObject)translator.GetObject(L, 5, typeof(UnityEngine.GameObject));

                csTypeVal1.LuaAddAnimatorOver(argName0, argValue1, argValue2, argValue3);

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// Chooses between two shapes of Add by looking at the stack size and the argument types.
        /// The three-value shape is tested first; when neither shape matches, the callback falls
        /// through to the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Add(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                int luaTopVal1 = XLua.LuaDLL.Lua.lua_gettop(L);
                // Requires exactly three values, a TimerInfo in slot 2, and a real boolean in slot
                // 3. For example, t:Add(info, nil) has three values, but slot 3 is nil rather than
                // a boolean, so this test fails. The two-value test below also fails, and the call
                // raises an error.
                if (luaTopVal1 == 3 && translator.Assignable<TimerInfo>(L, 2) && LuaAPI.lua_type(L, 3) == XLua.LuaTypes.LUA_TBOOLEAN)
                {
                    TimerInfo argValue0 = (TimerInfo)translator.GetObject(L, 2, typeof(TimerInfo));
                    System.Boolean argValue1 = LuaAPI.lua_toboolean(L, 3);

                    csTypeVal1.Add(argValue0, argValue1);

                    return 0;
                }
                // With only the receiver and a TimerInfo on the stack, the flag defaults to false.
                // So t:Add(info) behaves the same as t:Add(info, false).
                if (luaTopVal1 == 2 && translator.Assignable<TimerInfo>(L, 2))
                {
                    TimerInfo argValue0 = (TimerInfo)translator.GetObject(L, 2, typeof(TimerInfo));

                    csTypeVal1.Add(argValue0, false);

                    return 0;
                }
            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to TimerUtility.Add!");
        }

        /// <summary>
        /// Picks an overload from the stack size. Two values call AddNextFrame with only the
        /// action. Three values also need slot 3 to be assignable to GameObject, and otherwise end
        /// in the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddNextFrame(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                int luaTopVal1 = XLua.LuaDLL.Lua.lua_gettop(L);
                // Assignable is checked before GetDelegate, so a value that cannot become a
                // System.Action in slot 2 never reaches the conversion.
                if (luaTopVal1 == 2 && translator.Assignable<System.Action>(L, 2))
                {
                    System.Action argValue0 = translator.GetDelegate<System.Action>(L, 2);

                    csTypeVal1.AddNextFrame(argValue0);

                    return 0;
                }
                // The same action check applies to slot 2, and slot 3 must also be assignable to
                // GameObject for the two-argument overload to run.
                if (luaTopVal1 == 3 && translator.Assignable<System.Action>(L, 2) && translator.Assignable<UnityEngine.GameObject>(L, 3))
                {
                    System.Action argValue0 = translator.GetDelegate<System.Action>(L, 2);
                    UnityEngine.GameObject argValue1 = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));

                    csTypeVal1.AddNextFrame(argValue0, argValue1);

                    return 0;
                }
            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to TimerUtility.AddNextFrame!");
        }

        /// <summary>
        /// Reads the arguments positionally with no overload check: a name, a float delay, an
        /// action and a GameObject. The delay goes through the same double-to-float narrowing as
        /// LuaAdd.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddDelay(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                System.String argName0 = LuaAPI.lua_tostring(L, 2);
                System.Single argValue1 = (float)LuaAPI.lua_tonumber(L, 3);
                // GetDelegate turns the Lua value in slot 4 into a System.Action that C# can
                // invoke later, after this callback has returned.
                System.Action argValue2 = translator.GetDelegate<System.Action>(L, 4);
                UnityEngine.GameObject argValue3 = (UnityEngine.GameObject)translator.GetObject(L, 5, typeof(UnityEngine.GameObject));

                csTypeVal1.AddDelay(argName0, argValue1, argValue2, argValue3);

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// Uses the same slot layout and conversions as AddDelay but forwards to AddDelayLogic.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddDelayLogic(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                System.String argName0 = LuaAPI.lua_tostring(L, 2);
                System.Single argValue1 = (float)LuaAPI.lua_tonumber(L, 3);
                System.Action argValue2 = translator.GetDelegate<System.Action>(L, 4);
                UnityEngine.GameObject argValue3 = (UnityEngine.GameObject)translator.GetObject(L, 5, typeof(UnityEngine.GameObject));

                csTypeVal1.AddDelayLogic(argName0, argValue1, argValue2, argValue3);

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// Takes the timer name from slot 2 and passes it to Cancel. The Lua value goes through
        /// lua_tostring without a type check first.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Cancel(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                System.String argName0 = LuaAPI.lua_tostring(L, 2);

                csTypeVal1.Cancel(argName0);

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// The only instance callback here that returns a value to Lua. It pushes one boolean for
        /// the named timer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsTimerExist(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                System.String argName0 = LuaAPI.lua_tostring(L, 2);

                var result = csTypeVal1.IsTimerExist(argName0);
                // Pushes the boolean result onto the Lua stack so the caller receives it as a Lua
                // boolean.
                LuaAPI.lua_pushboolean(L, result);


                // Returning 1 tells Lua that one result, the boolean just pushed, is on the stack.
                return 1;
            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Forwards the name in slot 2 to Pause and reports no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Pause(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                System.String argName0 = LuaAPI.lua_tostring(L, 2);

                csTypeVal1.Pause(argName0);

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// Forwards the name in slot 2 to Resume, the counterpart of Pause, and reports no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Resume(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);
                System.String argName0 = LuaAPI.lua_tostring(L, 2);

                csTypeVal1.Resume(argName0);

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// Takes only the receiver and calls CancelAllTimers. Any extra Lua arguments are ignored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CancelAllTimers(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);

                csTypeVal1.CancelAllTimers();

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// Takes only the receiver and calls CancelAllLogicTimers. Extra arguments are ignored here
        /// as well.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CancelAllLogicTimers(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);

                csTypeVal1.CancelAllLogicTimers();

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// Lets Lua drive Update directly on the receiver in slot 1. The callback passes no
        /// arguments and returns nothing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Update(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);

                csTypeVal1.Update();

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }

        /// <summary>
        /// Lets Lua drive UpdateLogic directly, in the same way as Update.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_UpdateLogic(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TimerUtility csTypeVal1 = (TimerUtility)translator.FastGetCSObj(L, 1);

                csTypeVal1.UpdateLogic();

            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }


        /// <summary>
        /// Getter for the static Instance property. It pushes whatever the property holds and
        /// returns 1, so Lua always gets exactly one value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Instance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Reads TimerUtility.Instance each time it is accessed, so Lua sees the property's
                // current value rather than a copy taken at registration.
                translator.Push(L, TimerUtility.Instance);
            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 1;
        }

        /// <summary>
        /// Reads the static sCurrentTimerName field on each access and returns it to Lua as a
        /// string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_sCurrentTimerName(System.IntPtr L)
        {
            try
            {
                XLua.LuaDLL.Lua.lua_pushstring(L, TimerUtility.sCurrentTimerName);
            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 1;
        }

        /// <summary>
        /// Static setter. The new value is read from slot 1 because no receiver object is involved.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_sCurrentTimerName(System.IntPtr L)
        {
            try
            {
                // Stores the slot 1 value into the static field after converting it with
                // lua_tostring. The value is shared by all code that reads
                // TimerUtility.sCurrentTimerName, not held per instance.
                TimerUtility.sCurrentTimerName = LuaAPI.lua_tostring(L, 1);
            }
            catch (System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }

            return 0;
        }
    }
}
