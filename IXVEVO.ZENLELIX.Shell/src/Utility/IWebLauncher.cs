namespace IXVEVO.ZENLELIX.Shell.Utility
{
    /// <summary>
    /// this interface wraps the web launcher methods within a generic interface that can be used to test the various web functions - mocking the wrapper.
    /// </summary>
    public interface IWebLauncher
    {
        /// <summary>
        /// The launch site.
        /// </summary>
        /// <param name="url">
        /// The url.
        /// </param>
        /// <returns>
        /// The launch site.
        /// </returns>
        bool LaunchSite(string url);

        /// <summary>
        /// Reports whether the url can be reached. It sits behind this interface so that tests can
        /// mock network access.
        /// </summary>
        bool CanConnectToSite(string url);
    }
}
