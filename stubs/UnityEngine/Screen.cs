// Stand-in for Unity's UnityEngine.Screen; the host sets the size (engine not available here).
namespace UnityEngine
{
    public class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }
}
