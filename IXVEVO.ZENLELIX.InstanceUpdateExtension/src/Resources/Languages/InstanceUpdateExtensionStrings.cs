/*
 * Gives lazy access to the extension's string table, read from the assembly that holds this type
 * under a fixed base name.
 */
namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Resources.Languages
{
    /// <summary>
    /// The InstanceUpdate extension's string table (InstanceUpdateExtensionStrings.resx).
    /// </summary>
    public class InstanceUpdateExtensionStrings
    {
        static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name has to match the embedded resource's full name; the manager is
                    // created on the first read and reused on every later one.
                    resourceMan = new global::System.Resources.ResourceManager("IXVEVO.ZENLELIX.InstanceUpdateExtension.Resources.Languages.InstanceUpdateExtensionStrings", typeof(InstanceUpdateExtensionStrings).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
