// Stand-in for Unity's UnityEngine.Input; the host feeds keys and the pointer position between frames (engine not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        LeftControl = 306
    }

    public class Input
    {
        static readonly Dictionary<KeyCode, (bool down, int frame)> s_Keys = new Dictionary<KeyCode, (bool, int)>();

        public static Vector3 mousePosition { get; set; }

        public static void SetKey(KeyCode key, bool down) => s_Keys[key] = (down, EngineLoop.s_Frame + 1);

        public static bool GetKey(KeyCode key) => s_Keys.TryGetValue(key, out var k) && k.down;
        public static bool GetKeyUp(KeyCode key) => s_Keys.TryGetValue(key, out var k) && !k.down && k.frame == EngineLoop.s_Frame;
    }
}
