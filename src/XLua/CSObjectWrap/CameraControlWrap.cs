/*
 * Exposes CameraControl to Lua through xLua, so scripts can call its camera methods and read or
 * write five of its members. __Register runs once per Lua state. It adds ten methods to the
 * methods table, five readers to the getters table and five writers to the setters table, then
 * installs a constructor. Each callback finds the ObjectTranslator for the state and takes the
 * target object from stack slot 1. It reads the remaining arguments, calls the member and returns
 * how many values it pushed. Any C# exception is turned into a Lua error instead of crossing into
 * native code.
 */
using System;
using XLua;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    public class CameraControlWrap 
    {
        /// <summary>
        /// Each delegate is created once and kept in a static field. That keeps it reachable for as
        /// long as native Lua holds a pointer to it, and later registrations in other Lua states
        /// reuse the same instance.
        /// </summary>
        private static XLua.LuaDLL.lua_CSFunction setStartPositionAndSizeFunc;
        private static XLua.LuaDLL.lua_CSFunction isInCameraFunc;
        private static XLua.LuaDLL.lua_CSFunction focusFunc;
        private static XLua.LuaDLL.lua_CSFunction unFocusFunc;
        private static XLua.LuaDLL.lua_CSFunction cameraMoveToFunc;
        private static XLua.LuaDLL.lua_CSFunction cameraZoomFunc;
        private static XLua.LuaDLL.lua_CSFunction setAsFastLocationFunc;
        private static XLua.LuaDLL.lua_CSFunction setAsFastZoomFunc;
        private static XLua.LuaDLL.lua_CSFunction isCameraStableFunc;
        private static XLua.LuaDLL.lua_CSFunction cancelForceMoveFunc;
        private static XLua.LuaDLL.lua_CSFunction getDampTimeFunc;
        private static XLua.LuaDLL.lua_CSFunction getScreenEdgeBufferFunc;
        private static XLua.LuaDLL.lua_CSFunction getTargetsFunc;
        private static XLua.LuaDLL.lua_CSFunction getControlCameraFunc;
        private static XLua.LuaDLL.lua_CSFunction getAudioListenerFunc;
        private static XLua.LuaDLL.lua_CSFunction setDampTimeFunc;
        private static XLua.LuaDLL.lua_CSFunction setScreenEdgeBufferFunc;
        private static XLua.LuaDLL.lua_CSFunction setTargetsFunc;
        private static XLua.LuaDLL.lua_CSFunction setControlCameraFunc;
        private static XLua.LuaDLL.lua_CSFunction setAudioListenerFunc;
        private static XLua.LuaDLL.lua_CSFunction createInstanceFunc;
        
        
        public CameraControlWrap() {
        }
        
        /// <summary>
        /// Must run while the Lua state is being set up, before any script touches a CameraControl,
        /// because it fills the tables that member lookups on the object consult.
        /// </summary>
        public static void __Register(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(CameraControl);
            // The counts 0, 10, 5, 5 match the metamethods, methods, getters and setters
            // registered below. Adding or removing a member here means updating them as well.
            Utils.BeginObjectRegister(type, L, translator, 0, 10, 5, 5, -1);
            System.IntPtr setStartPositionAndSizeState = L;
            // Index -3 addresses the methods table that BeginObjectRegister left on the stack. The
            // getters below use -2 and the setters -1, and these offsets hold only while nothing
            // else is pushed between Begin and EndObjectRegister.
            int setStartPositionAndSizeIndex = -3;
            string setStartPositionAndSizeName = "SetStartPositionAndSize";
            if ((setStartPositionAndSizeFunc == null)) {
                setStartPositionAndSizeFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetStartPositionAndSize);
            }
            Utils.RegisterFunc(setStartPositionAndSizeState, setStartPositionAndSizeIndex, setStartPositionAndSizeName, setStartPositionAndSizeFunc);
            System.IntPtr isInCameraState = L;
            int isInCameraIndex = -3;
            string isInCameraName = "IsInCamera";
            if ((isInCameraFunc == null)) {
                isInCameraFunc = new XLua.LuaDLL.lua_CSFunction(_m_IsInCamera);
            }
            Utils.RegisterFunc(isInCameraState, isInCameraIndex, isInCameraName, isInCameraFunc);
            System.IntPtr focusState = L;
            int focusIndex = -3;
            string focusName = "Focus";
            if ((focusFunc == null)) {
                focusFunc = new XLua.LuaDLL.lua_CSFunction(_m_Focus);
            }
            Utils.RegisterFunc(focusState, focusIndex, focusName, focusFunc);
            System.IntPtr unFocusState = L;
            int unFocusIndex = -3;
            string unFocusName = "UnFocus";
            if ((unFocusFunc == null)) {
                unFocusFunc = new XLua.LuaDLL.lua_CSFunction(_m_UnFocus);
            }
            Utils.RegisterFunc(unFocusState, unFocusIndex, unFocusName, unFocusFunc);
            System.IntPtr cameraMoveToState = L;
            int cameraMoveToIndex = -3;
            string cameraMoveToName = "CameraMoveTo";
            if ((cameraMoveToFunc == null)) {
                cameraMoveToFunc = new XLua.LuaDLL.lua_CSFunction(_m_CameraMoveTo);
            }
            Utils.RegisterFunc(cameraMoveToState, cameraMoveToIndex, cameraMoveToName, cameraMoveToFunc);
            System.IntPtr cameraZoomState = L;
            int cameraZoomIndex = -3;
            string cameraZoomName = "CameraZoom";
            if ((cameraZoomFunc == null)) {
                cameraZoomFunc = new XLua.LuaDLL.lua_CSFunction(_m_CameraZoom);
            }
            Utils.RegisterFunc(cameraZoomState, cameraZoomIndex, cameraZoomName, cameraZoomFunc);
            System.IntPtr setAsFastLocationState = L;
            int setAsFastLocationIndex = -3;
            string setAsFastLocationName = "SetAsFastLocation";
            if ((setAsFastLocationFunc == null)) {
                setAsFastLocationFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetAsFastLocation);
            }
            Utils.RegisterFunc(setAsFastLocationState, setAsFastLocationIndex, setAsFastLocationName, setAsFastLocationFunc);
            System.IntPtr setAsFastZoomState = L;
            int setAsFastZoomIndex = -3;
            string setAsFastZoomName = "SetAsFastZoom";
            if ((setAsFastZoomFunc == null)) {
                setAsFastZoomFunc = new XLua.LuaDLL.lua_CSFunction(_m_SetAsFastZoom);
            }
            Utils.RegisterFunc(setAsFastZoomState, setAsFastZoomIndex, setAsFastZoomName, setAsFastZoomFunc);
            System.IntPtr isCameraStableState = L;
            int isCameraStableIndex = -3;
            string isCameraStableName = "IsCameraStable";
            if ((isCameraStableFunc == null)) {
                isCameraStableFunc = new XLua.LuaDLL.lua_CSFunction(_m_IsCameraStable);
            }
            Utils.RegisterFunc(isCameraStableState, isCameraStableIndex, isCameraStableName, isCameraStableFunc);
            System.IntPtr cancelForceMoveState = L;
            int cancelForceMoveIndex = -3;
            string cancelForceMoveName = "CancelForceMove";
            if ((cancelForceMoveFunc == null)) {
                cancelForceMoveFunc = new XLua.LuaDLL.lua_CSFunction(_m_CancelForceMove);
            }
            Utils.RegisterFunc(cancelForceMoveState, cancelForceMoveIndex, cancelForceMoveName, cancelForceMoveFunc);
            System.IntPtr getDampTimeState = L;
            // Getters and setters share one Lua-side name such as "dampTime". Which table the name
            // lands in decides whether a read or a write reaches it.
            int getDampTimeIndex = -2;
            string getDampTimeName = "dampTime";
            if ((getDampTimeFunc == null)) {
                getDampTimeFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_dampTime);
            }
            Utils.RegisterFunc(getDampTimeState, getDampTimeIndex, getDampTimeName, getDampTimeFunc);
            System.IntPtr getScreenEdgeBufferState = L;
            int getScreenEdgeBufferIndex = -2;
            string getScreenEdgeBufferName = "screenEdgeBuffer";
            if ((getScreenEdgeBufferFunc == null)) {
                getScreenEdgeBufferFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_screenEdgeBuffer);
            }
            Utils.RegisterFunc(getScreenEdgeBufferState, getScreenEdgeBufferIndex, getScreenEdgeBufferName, getScreenEdgeBufferFunc);
            System.IntPtr getTargetsState = L;
            int getTargetsIndex = -2;
            string getTargetsName = "targets";
            if ((getTargetsFunc == null)) {
                getTargetsFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_targets);
            }
            Utils.RegisterFunc(getTargetsState, getTargetsIndex, getTargetsName, getTargetsFunc);
            System.IntPtr getControlCameraState = L;
            int getControlCameraIndex = -2;
            string getControlCameraName = "controlCamera";
            if ((getControlCameraFunc == null)) {
                getControlCameraFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_controlCamera);
            }
            Utils.RegisterFunc(getControlCameraState, getControlCameraIndex, getControlCameraName, getControlCameraFunc);
            System.IntPtr getAudioListenerState = L;
            int getAudioListenerIndex = -2;
            string getAudioListenerName = "audioListener";
            if ((getAudioListenerFunc == null)) {
                getAudioListenerFunc = new XLua.LuaDLL.lua_CSFunction(_g_get_audioListener);
            }
            Utils.RegisterFunc(getAudioListenerState, getAudioListenerIndex, getAudioListenerName, getAudioListenerFunc);
            System.IntPtr setDampTimeState = L;
            // Setters go into the table at -1, so assigning obj.dampTime = x in Lua routes to
            // _s_set_dampTime.
            int setDampTimeIndex = -1;
            string setDampTimeName = "dampTime";
            if ((setDampTimeFunc == null)) {
                setDampTimeFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_dampTime);
            }
            Utils.RegisterFunc(setDampTimeState, setDampTimeIndex, setDampTimeName, setDampTimeFunc);
            System.IntPtr setScreenEdgeBufferState = L;
            int setScreenEdgeBufferIndex = -1;
            string setScreenEdgeBufferName = "screenEdgeBuffer";
            if ((setScreenEdgeBufferFunc == null)) {
                setScreenEdgeBufferFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_screenEdgeBuffer);
            }
            Utils.RegisterFunc(setScreenEdgeBufferState, setScreenEdgeBufferIndex, setScreenEdgeBufferName, setScreenEdgeBufferFunc);
            System.IntPtr setTargetsState = L;
            int setTargetsIndex = -1;
            string setTargetsName = "targets";
            if ((setTargetsFunc == null)) {
                setTargetsFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_targets);
            }
            Utils.RegisterFunc(setTargetsState, setTargetsIndex, setTargetsName, setTargetsFunc);
            System.IntPtr setControlCameraState = L;
            int setControlCameraIndex = -1;
            string setControlCameraName = "controlCamera";
            if ((setControlCameraFunc == null)) {
                setControlCameraFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_controlCamera);
            }
            Utils.RegisterFunc(setControlCameraState, setControlCameraIndex, setControlCameraName, setControlCameraFunc);
            System.IntPtr setAudioListenerState = L;
            int setAudioListenerIndex = -1;
            string setAudioListenerName = "audioListener";
            if ((setAudioListenerFunc == null)) {
                setAudioListenerFunc = new XLua.LuaDLL.lua_CSFunction(_s_set_audioListener);
            }
            Utils.RegisterFunc(setAudioListenerState, setAudioListenerIndex, setAudioListenerName, setAudioListenerFunc);
            // Closes the object registration and pops the tables opened by BeginObjectRegister, so
            // it must come after the last RegisterFunc.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            System.Type classType = type;
            System.IntPtr classState = L;
            if ((createInstanceFunc == null)) {
                createInstanceFunc = new XLua.LuaDLL.lua_CSFunction(__CreateInstance);
            }
            // The class table gets __CreateInstance as its constructor, so calling CameraControl()
            // from Lua ends up there.
            Utils.BeginClassRegister(classType, classState, createInstanceFunc, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// The attribute marks this static method as a native callback, which ahead-of-time
        /// compiled builds need before Lua can call it.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The class table itself arrives as argument 1, so a stack top of exactly 1 means
                // the script passed no constructor arguments. CameraControl(5), for example, gives
                // a top of 2 and falls through to the error below.
                if ((LuaAPI.lua_gettop(L) == 1)) {
                    CameraControl instance = new CameraControl();
                    translator.Push(L, instance);
                    return 1;
                }
            }
            catch (System.Exception ex) {
                // luaL_error raises a Lua error with the exception text and never returns
                // normally; the return only satisfies the callback signature.
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            return LuaAPI.luaL_error(L, "invalid arguments to CameraControl constructor!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetStartPositionAndSize(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 holds the receiver of a colon call such as cam:SetStartPositionAndSize().
                // If it is not a CameraControl, the cast throws and the catch turns that into a
                // Lua error.
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                self.SetStartPositionAndSize();
                return 0;
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsInCamera(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                // The count includes the receiver, so one real argument gives argCount 2.
                int argCount = LuaAPI.lua_gettop(L);
                // Overloads are tried in order: Bounds first, then Vector3. The first type the
                // argument can be assigned to wins.
                if (((argCount == 2) 
                            && translator.Assignable<UnityEngine.Bounds>(L, 2))) {
                    UnityEngine.Bounds bounds;
                    translator.Get(L, 2, out bounds);
                    bool boundsVisible = self.IsInCamera(bounds);
                    LuaAPI.lua_pushboolean(L, boundsVisible);
                    return 1;
                }
                // Reached only when the argument is not a Bounds. A Vector3 argument selects the
                // point overload.
                if (((argCount == 2) 
                            && translator.Assignable<UnityEngine.Vector3>(L, 2))) {
                    UnityEngine.Vector3 point;
                    translator.Get(L, 2, out point);
                    bool pointVisible = self.IsInCamera(point);
                    LuaAPI.lua_pushboolean(L, pointVisible);
                    return 1;
                }
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            // Reached for any other argument count or type, for example a call with no argument or
            // with a number, and reported as an argument error rather than an exception.
            return LuaAPI.luaL_error(L, "invalid arguments to CameraControl.IsInCamera!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Focus(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                // GetObject converts slot 2 to a Transform before the call; a conversion that
                // throws is reported through the catch like any other exception.
                UnityEngine.Transform target = ((UnityEngine.Transform)(translator.GetObject(L, 2, typeof(UnityEngine.Transform))));
                self.Focus(target);
                return 0;
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_UnFocus(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                self.UnFocus();
                return 0;
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CameraMoveTo(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                UnityEngine.Vector3 position;
                translator.Get(L, 2, out position);
                // lua_toboolean follows Lua truth rules: nil, a missing argument or false gives
                // false, and any other value gives true. So cam:CameraMoveTo(p) moves
                // non-immediately, while cam:CameraMoveTo(p, 0) counts as immediate.
                bool immediate = LuaAPI.lua_toboolean(L, 3);
                self.CameraMoveTo(position, immediate);
                return 0;
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CameraZoom(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                // lua_tonumber converts a numeric string such as "5" to 5 and yields 0 for values
                // it cannot convert. The double is then narrowed to float, so very precise Lua
                // numbers are rounded.
                float size = ((float)(LuaAPI.lua_tonumber(L, 2)));
                // The same Lua truth rules apply as in CameraMoveTo: leaving out the third
                // argument means false.
                bool immediate = LuaAPI.lua_toboolean(L, 3);
                self.CameraZoom(size, immediate);
                return 0;
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetAsFastLocation(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                self.SetAsFastLocation();
                return 0;
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetAsFastZoom(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                self.SetAsFastZoom();
                return 0;
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsCameraStable(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                // The bool is pushed as a Lua boolean, so this is the one plain method besides
                // IsInCamera that returns a value.
                bool stable = self.IsCameraStable();
                LuaAPI.lua_pushboolean(L, stable);
                return 1;
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CancelForceMove(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                self.CancelForceMove();
                return 0;
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_dampTime(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                // The value is pushed as a Lua number, a double, so reading back a float written
                // through the setter gives the float's exact value widened.
                LuaAPI.lua_pushnumber(L, self.dampTime);
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            // The count of 1 is returned after the try because the catch path has already raised
            // an error and left by its own return.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_screenEdgeBuffer(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                LuaAPI.lua_pushnumber(L, self.screenEdgeBuffer);
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_targets(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                translator.Push(L, self.targets);
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_controlCamera(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                translator.Push(L, self.controlCamera);
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_audioListener(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                translator.Push(L, self.audioListener);
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_dampTime(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                // Non-numeric input becomes 0 through lua_tonumber, so assigning a non-numeric
                // string sets dampTime to 0 instead of raising an error.
                self.dampTime = ((float)(LuaAPI.lua_tonumber(L, 2)));
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_screenEdgeBuffer(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                // Follows the same conversion as dampTime: a numeric string is converted, and any
                // other non-number becomes 0.
                self.screenEdgeBuffer = ((float)(LuaAPI.lua_tonumber(L, 2)));
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_targets(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                // The value must be convertible to List<Transform>, and GetObject performs that
                // conversion from whatever Lua passed in slot 2.
                self.targets = ((System.Collections.Generic.List<UnityEngine.Transform>)(translator.GetObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Transform>))));
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_controlCamera(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                // Assigns controlCamera from slot 2 after converting it to Camera.
                self.controlCamera = ((UnityEngine.Camera)(translator.GetObject(L, 2, typeof(UnityEngine.Camera))));
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_audioListener(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CameraControl self = ((CameraControl)(translator.FastGetCSObj(L, 1)));
                // Assigns audioListener from slot 2 after converting it to AudioListener.
                self.audioListener = ((UnityEngine.AudioListener)(translator.GetObject(L, 2, typeof(UnityEngine.AudioListener))));
            }
            catch (System.Exception ex) {
                return LuaAPI.luaL_error(L, ("c# exception:" + ex));
            }
            return 0;
        }
    }
}
