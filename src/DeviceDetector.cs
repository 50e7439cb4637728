using UnityEngine;

public static class DeviceDetector
{
    /// <summary>
    /// The device model and operating system that the engine reports.
    /// </summary>
    public static string checkDevice()
    {
        return "Device: " + SystemInfo.deviceModel + ", " + SystemInfo.operatingSystem;
    }
}
