/*
 * Reports the host platform, app name and version, and builds a store URL from an id.
 */
namespace TheaterApp.Core.Services
{
    public interface IPlatformInfo
    {
        bool IsAndroid();
        bool IsIOS();
        bool IsWindows();
        bool IsVirtual();
        string Version();
        string AppName();
        string StoreUrl(string id);
    }
}
