using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Resources;

namespace IXVEVO.ZENLELIX.Localization
{
    /// <summary>
    /// The string tables of the shell and its extensions, by name, read in the current UI culture.
    /// </summary>
    public static class ResourceManagerService
    {
        static readonly Dictionary<string, ResourceManager> Managers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// Registers a table under a name; a name already registered keeps its table unless
        /// replace is true.
        /// </summary>
        public static void RegisterManager(string name, ResourceManager manager, bool replace)
        {
            lock (Managers)
            {
                if (replace || !Managers.ContainsKey(name))
                {
                    Managers[name] = manager;
                }
            }
        }

        /// <summary>
        /// The string of a key in a registered table, or null when the table is not registered.
        /// </summary>
        public static string GetResourceString(string name, string key)
        {
            ResourceManager manager;
            lock (Managers)
            {
                if (!Managers.TryGetValue(name, out manager))
                {
                    return null;
                }
            }
            return manager.GetString(key, CultureInfo.CurrentUICulture);
        }
    }

    /// <summary>
    /// The shell's locale mapping, which extensions import.
    /// </summary>
    [Export]
    public class LocaleMapping
    {
    }
}
