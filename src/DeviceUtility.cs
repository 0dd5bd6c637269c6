/*
 * Returns Unity's SystemInfo.deviceUniqueIdentifier as the device ID.
 */
using UnityEngine;

public static class DeviceUtility
{
    public static string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }
}
