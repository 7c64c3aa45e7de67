namespace TheaterApp.Core.Models
{
    /// <summary>
    /// Numeric values matter: host parsing yields "1" for kiosk, "0" otherwise.
    /// </summary>
    public enum AppType
    {
        /// <summary>
        /// Primary App Type
        /// </summary>
        App = 0,
        /// <summary>
        /// Kiosk App Type 
        /// </summary>
        Kiosk = 1
    }


}
