/*
 * Static wrappers over Unity's platform APIs for window size, runtime settings, quitting,
 * capability checks, device identity, links and UI scale. ApplyResolution and GetUiScaleLevel both
 * branch on PlatformFlags.IsReady and IsFullScreen. No state is kept between calls.
 */
using UnityEngine;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
public static class PlatformUtility
{
    public static void ApplyResolution(int mode)
    {
        // Does nothing unless at least one flag is set; mode 0 picks the 600x355 window and any
        // other value 1024x550, both windowed.
        if(!PlatformFlags.IsReady && !PlatformFlags.IsFullScreen) return;
        if(mode == 0)
        {
            UnityEngine.Screen.SetResolution(600, 355, false);
        }
        else
        {
            UnityEngine.Screen.SetResolution(1024, 550, false);
        }
    }
    // system
    public static void ApplyRuntimeSettings()
    {
        UnityEngine.Application.targetFrameRate = PlatformFlags.TargetFrameRate;
        UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
        UnityEngine.Application.runInBackground = true;
    }
    public static void QuitApplication()
    {
        UnityEngine.Application.Quit();
    }
    public static bool IsLowEndDevice()
    {
        // Any single threshold is enough; 4096 MB of memory with 2 processors still counts as
        // low-end.
        if(UnityEngine.SystemInfo.systemMemorySize < 2048)
        {
            return true;
        }
        if(UnityEngine.SystemInfo.graphicsMemorySize < 512)
        {
            return true;
        }
        if(UnityEngine.SystemInfo.processorCount < 4)
        {
            return true;
        }
        return false;
    }
    public static string GetDeviceId()
    {
        return ReadHardwareAddress();
    }
    /// <summary>
    /// Returns the first adapter whose physical address string is non-empty; if none has one, or
    /// enumeration throws, Unity's device identifier is used instead.
    /// </summary>
    private static string ReadHardwareAddress()
    {
        try
        {
            foreach(NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                string address = adapter.GetPhysicalAddress().ToString();
                if(!string.IsNullOrEmpty(address))
                {
                    return address;
                }
            }
        }
        catch
        {
        }
        return UnityEngine.SystemInfo.deviceUniqueIdentifier;
    }
    public static void OpenLink(string url)
    {
        UnityEngine.Application.OpenURL(url);
    }
    // quality
    public static int GetUiScaleLevel()
    {
        int screenW = UnityEngine.Screen.width;
        int screenH = UnityEngine.Screen.height;
        // With either flag set the level comes from pixel size, so 1024x600 gives 3; otherwise
        // from DPI, with an unknown (zero) DPI treated as 160, giving 1.
        if(PlatformFlags.IsReady || PlatformFlags.IsFullScreen)
        {
            if(screenW >= 1280 || screenH >= 960) return 4;
            if(screenW >= 960 || screenH >= 720) return 3;
            if(screenW > 600 || screenH > 400) return 2;
            return 1;
        }
        int dpi = (int) UnityEngine.Screen.dpi;
        if(dpi <= 0) dpi = 160;
        if(dpi >= 480) return 4;
        if(dpi >= 320) return 3;
        if(dpi >= 240) return 2;
        return 1;
    }
}
