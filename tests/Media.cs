using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXVEVO.ZENLELIX.Tests
{
    /// <summary>
    /// The media folder as the product sees it from the test's output folder: the parent of the
    /// folder the assemblies run from. It gets the project's media/InstallerConfig.xml and
    /// media/installer.exe.
    /// </summary>
    static class Media
    {
        static readonly string Assemblies = Path.GetDirectoryName(typeof(Media).Assembly.Location);
        public static readonly string Repository = FindRepository();
        public static readonly string Folder = Directory.GetParent(Assemblies).FullName;
        public static string InstallerConfig => Path.Combine(Folder, "InstallerConfig.xml");
        public static string Installer => Path.Combine(Folder, "installer.exe");
        public static string InstallerArgs => Path.Combine(Folder, "installer-args.txt");

        public static void Prepare()
        {
            foreach (var name in new[] { "InstallerConfig.xml", "installer.exe" })
            {
                File.Copy(Path.Combine(Repository, "media", name), Path.Combine(Folder, name), true);
            }
            File.Delete(InstallerArgs);
        }

        static string FindRepository()
        {
            var folder = new DirectoryInfo(Assemblies);
            while (!folder.GetFiles("*.slnx").Any())
            {
                folder = folder.Parent;
            }
            return folder.FullName;
        }
    }
}
