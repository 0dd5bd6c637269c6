/*
 * Start-up state of the Athena SDK: AthenaCallback sets both flags when the SDK reports its init
 * result, and SplashTemp polls them every frame until isInited is set.
 */
namespace Garvora.Athena
{
    public static class InitHelper
    {
        public static bool isInited = false;
        public static bool isInitedSuccess = false;
    }
}
