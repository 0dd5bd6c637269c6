// Stand-in for Unity's Input and KeyCode (engine not available here): no devices; the host feeds the pointer position and keys through the static setters.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, LeftControl = 306 }

    public static class Input
    {
        private static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> Changed = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get; set; }

        // Host hook: a key goes down or up; GetKeyDown/GetKeyUp answer true during the current frame.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down ? Held.Add(key) : Held.Remove(key)) Changed[key] = Time.frameCount;
        }

        public static bool GetKey(KeyCode key) => Held.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !Held.Contains(key) && Changed.TryGetValue(key, out int f) && f == Time.frameCount;
    }
}
