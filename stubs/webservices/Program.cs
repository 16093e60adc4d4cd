// Stand-in for the catalog web service (CCatalogService), the file-transfer web service
// (FileTransferService), the package download site and the internet, none of which can be had
// here. Start: mono webservices.exe PORT DATAFILE; it serves http://127.0.0.1:PORT/ until
// stopped.
using System;
using System.IO;
using System.Threading;

namespace WebServices
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (var server = new CatalogServer(int.Parse(args[0]), Path.GetFullPath(args[1])))
            {
                Console.WriteLine("Serving " + server.BaseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
