/*
 * Reports whether any network route is reachable, not whether a server actually answers.
 */
using UnityEngine;

public static class NetworkUtility
{
    public static bool IsConnectInternet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
