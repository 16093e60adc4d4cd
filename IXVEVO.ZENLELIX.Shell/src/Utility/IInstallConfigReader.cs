namespace IXVEVO.ZENLELIX.Shell.Utility
{
    /// <summary>
    /// This interface searches for the install config file. The method
    /// GetConfigFile will return an XML string. If no file is found the method will return null.
    /// </summary>
    public interface IInstallConfigReader
    {
        #region Public Properties

        /// <summary>
        /// Gets the install config file name.
        /// </summary>
        string InstallConfigFileName { get; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// this method will get the install config xml file.
        /// </summary>
        /// <returns>
        /// the install config file or <c>null</c> if the file is not found.
        /// </returns>
        string GetConfigFile();

        /// <summary>
        /// Sets the install config file name.
        /// </summary>
        void SetInstallConfigFilename();

        #endregion
    }
}
