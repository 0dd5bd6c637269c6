using System;
using Garvora.Construct;

namespace Host
{
    // With GAME_SERVER_URL set (the game-server stand-in, stubs/GameServer), a start first logs in and starts the
    // game's save timer, as the construct scene's loading does (ConstructManager.CrCheckBeforeLoad); unset, nothing.
    public static class ServerSession
    {
        public static bool On => !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL"));

        public static void Begin()
        {
            if (!On) return;
            LoginManager.Instance.Login();
            HostEngine.RunUntil(() => !LoginManager.Instance.IsDownloading, 30f);
            GameDataManager.Instance.CheckSendData();
        }
    }
}
