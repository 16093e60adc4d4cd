namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Interfaces
{
    /// <summary>
    /// Metadata attribute interface to implement most of the CompositionScreens
    /// </summary>
    public interface IScreenMetadata
    {
        /// <summary>
        /// Gets the Type of the Composition Screen, which distinguishes
        /// the Screen from the Overlay
        /// </summary>
        /// <value>The type of the composition screen.</value>
        ScreenType TypeofExtension { get; }
    }

    /// <summary>
    /// Enumeration of the possible types of screens
    /// </summary>
    public enum ScreenType
    {
        /// <summary>
        /// The Composition Screen is a Main Screen
        /// </summary>
        InstanceUpdateExtensionMain,
        /// <summary>
        /// The Composition Screen is an Overlay
        /// </summary>
        InstanceUpdateExtensionOverlay
    }
}
