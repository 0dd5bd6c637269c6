using System;
using System.IO;
using System.Runtime.CompilerServices;

// The saves of a test run go to a folder of its own, not to the shared default under the temp folder;
// the game's data is read from this repository's Assets/.
static class TestData
{
    public static readonly string Dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    [ModuleInitializer]
    internal static void Init()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Dir);
        Environment.SetEnvironmentVariable("GAME_ROOT", Root());
    }

    static string Root([CallerFilePath] string here = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));
}
