// Stand-in for Unity's UnityEngine.Time, driven by EngineLoop's fixed step (no wall clock; engine not available here).
namespace UnityEngine
{
    public class Time
    {
        internal static float s_DeltaTime = EngineLoop.StepSeconds, s_UnscaledDeltaTime = EngineLoop.StepSeconds;

        public static float time => (float)EngineLoop.s_Time;
        public static float deltaTime => s_DeltaTime;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => EngineLoop.s_Frame;
        public static float realtimeSinceStartup => (float)EngineLoop.s_UnscaledTime;
    }
}
