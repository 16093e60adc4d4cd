using System;
using System.IO;
using IXVEVO.ZENLELIX.InstanceUpdateCore;
using Microsoft.Win32;
using WebServices;

namespace IXVEVO.ZENLELIX.Tests
{
    /// <summary>
    /// The web-services stand-in on a free port of this machine, with the core pointed at it as
    /// the program is: the service URLs in the registry values the adapters read, the OS name
    /// where Windows keeps it, and the connectivity check through InternetCheckAddress.
    /// </summary>
    sealed class WebServiceRun : IDisposable
    {
        public readonly CatalogServer Server;

        public WebServiceRun(string dataFile = null)
        {
            Server = new CatalogServer(CatalogEvents.FreePort(), dataFile ?? Path.Combine(Media.Repository, "stubs", "webservices", "catalog.xml"));
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\MellaDor\HPUWebServices"))
            {
                key.SetValue("CatalogServiceURL", Server.BaseUrl + "CatalogService.asmx");
                key.SetValue("FileTransferServiceURL", Server.BaseUrl + "FileTransferService.asmx");
            }
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows NT\CurrentVersion"))
            {
                key.SetValue("ProductName", "Windows 10 Pro");
            }
            var downloads = Path.Combine(Path.GetTempPath(), "InstanceUpdate");
            if (Directory.Exists(downloads))
            {
                Directory.Delete(downloads, true);
            }
        }

        public static string TestData(string name)
        {
            return Path.Combine(Media.Repository, "tests", "Data", name);
        }

        /// <summary>
        /// The stand-in's data file, written into a folder of the temporary folder with its package
        /// there, holding the given bytes: the data file's path.
        /// </summary>
        public static string DataWithPackage(string folderName, byte[] package)
        {
            var folder = Path.Combine(Path.GetTempPath(), folderName);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "installer.exe"), package);
            var data = Path.Combine(folder, "catalog.xml");
            File.WriteAllText(data, File.ReadAllText(Path.Combine(Media.Repository, "stubs", "webservices", "catalog.xml"))
                .Replace("../../media/installer.exe", Path.Combine(folder, "installer.exe")));
            return data;
        }

        /// <summary>The core composed after the services are set, its internet check on the stand-in.</summary>
        public CatalogEvents Compose()
        {
            var events = new CatalogEvents();
            events.Manager.InternetCheckAddress = Server.BaseUrl;
            return events;
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }
}
