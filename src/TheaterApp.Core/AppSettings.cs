/*
 * Process-wide static settings holding the version, production flag, app type and local-API
 * switch.
 */
using TheaterApp.Core.Models;

namespace TheaterApp.Core;

public static class AppSettings
{
    public static string Version { get; set; }

    public static bool IsProduction { get; set; } = false;

    public static AppType AppType { get; set; }

    public static bool UseLocalApi { get; set; } = false;
}
