/*
 * Each extension only forwards its value and the Lua state L to translator.Push, so what reaches
 * Lua is whatever Push does for that type. Method names are the type as written in the parameter
 * with dots removed, as PushGameMainLimitType for GameMain.LimitType.
 */
using System;

namespace XLua
{
    /*
     * The typed pushers the generated wraps and DelegateBridge call for value types they push often.
     */
    public static class WrapPusher
    {
        public static void PushAudioType(this ObjectTranslator translator, IntPtr L, AudioType val) { translator.Push(L, val); }
        public static void PushGameTargetType(this ObjectTranslator translator, IntPtr L, GameTargetType val) { translator.Push(L, val); }
        public static void PushGameMainLimitType(this ObjectTranslator translator, IntPtr L, GameMain.LimitType val) { translator.Push(L, val); }
        public static void PushDGTweeningAxisConstraint(this ObjectTranslator translator, IntPtr L, DG.Tweening.AxisConstraint val) { translator.Push(L, val); }
        public static void PushUnityEngineVector3(this ObjectTranslator translator, IntPtr L, UnityEngine.Vector3 val) { translator.Push(L, val); }
    }
}
