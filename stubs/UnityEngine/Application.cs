// Stand-in for Unity's UnityEngine.Application, as the editor's play mode on a desktop (engine not available here).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public class Application
    {
        static string s_FoundRoot;

        /// <summary>
        /// These values are fixed as a Linux editor in play mode, where Unity reports the real
        /// platform and state.
        /// </summary>
        public static bool isEditor => true;
        public static bool isPlaying => true;
        public static RuntimePlatform platform => RuntimePlatform.LinuxEditor;
        public static int targetFrameRate { get; set; } = -1;

        // The only network here is the local game-server stand-in: reachable when GAME_SERVER_URL points at it.
        public static NetworkReachability internetReachability =>
            string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool quitRequested { get; internal set; }

        public static string dataPath => Path.Combine(Root, "Assets");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Unity ignores Quit in the editor, which isEditor claims this is; here the call sets
        /// quitRequested and saves PlayerPrefs.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
            PlayerPrefs.Save();
        }

        internal static string Root
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("GAME_ROOT");
                if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
                return s_FoundRoot ??= FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory) ?? Directory.GetCurrentDirectory();
            }
        }

        static string FindRoot(string start)
        {
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "Assets"))) return dir.FullName;
            return null;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                var id = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
                return string.IsNullOrEmpty(id) ? "host-device" : id;
            }
        }
    }
}
