/*
 * Gives lazy access to the shell's string table, which the shell registers with
 * ResourceManagerService under the name UIStrings.
 */
namespace IXVEVO.ZENLELIX.Localization.Resources
{
    /// <summary>
    /// The shell's string table (UIStrings.resx).
    /// </summary>
    public class UIStrings
    {
        static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created once, on the first read, and then reused.
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("IXVEVO.ZENLELIX.Localization.Resources.UIStrings", typeof(UIStrings).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
