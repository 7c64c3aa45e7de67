/*
 * Answers platform, device and app-package questions by reading MAUI's DeviceInfo and AppInfo, and
 * builds store links from those answers.
 */
using TheaterApp.Core.Services;

namespace TheaterApp.Helpers;

public class PlatformInfo : IPlatformInfo
{
    public bool IsIOS()
    {
        return Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS;
    }

    public bool IsAndroid() => Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android;

    public string Version() => Microsoft.Maui.ApplicationModel.AppInfo.Current.VersionString;

    public bool IsWindows() => Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.WinUI;

    public string AppName() => Microsoft.Maui.ApplicationModel.AppInfo.Current.PackageName;

    /// <summary>
    /// Emulators and simulators report Virtual; Unknown and any other device type fall to the
    /// default arm and give false.
    /// </summary>
    public bool IsVirtual()
    {
        var type = Microsoft.Maui.Devices.DeviceInfo.Current.DeviceType;

        return type switch
        {
            Microsoft.Maui.Devices.DeviceType.Physical => false,
            Microsoft.Maui.Devices.DeviceType.Virtual => true,
            _ => false
        };
    }

    /// <summary>
    /// Every platform except Android, Windows included, gets the Apple App Store form built from
    /// the package name and id; Android gets the Play Store form keyed by id alone.
    /// </summary>
    public string StoreUrl(string id) => !IsAndroid() ? $"https://apps.apple.com/us/app/{AppName()}/{id}" : $"https://play.google.com/store/apps/details?id={id}";
}
