/*
 * Forwards a logout request to the AthenaSDK singleton's platform module.
 */
using AthenaSDKV4;
using LitJson;


namespace Garvora.Athena
{
    public class AthenaTools
    {
        public static void ShowLogout()
        {
            AthenaSDK.getInstance().Invoke("platform", "logout", null);
        }
    }
}
