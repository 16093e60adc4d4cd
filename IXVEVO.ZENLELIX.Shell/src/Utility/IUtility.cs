namespace IXVEVO.ZENLELIX.Shell.Utility
{
    /// <summary>
    /// Contract for reading the command-line arguments and returning the install configuration as
    /// an XML string.
    /// </summary>
    public interface IUtility
    {
        #region Public Methods and Operators

        /// <summary>
        /// Reads the command line arguments.
        /// </summary>
        void GetCommandLineArgs();

        /// <summary>
        /// Gets the install config info.
        /// </summary>
        /// <returns>
        /// xml string with the install configuration.
        /// </returns>
        string GetInstallConfigInfo();

        #endregion
    }
}
