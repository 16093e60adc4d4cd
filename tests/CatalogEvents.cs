/*
 * Subscribes to every event of the catalog manager that a MEF container composes, queuing each
 * event's name in the order raised so a test can wait for the events one at a time with Next, and
 * keeping the values they carried in public fields. Download status steps go to a separate list
 * instead of the queue. FreePort and ClosedAddress give local addresses for the servers a test
 * starts or leaves unstarted.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Net;
using System.Net.Sockets;
using IXVEVO.ZENLELIX.InstanceUpdateCore;
using Xunit;

namespace IXVEVO.ZENLELIX.Tests
{
    /// <summary>
    /// The core composed by MEF over its assembly, as the shell's bootstrapper does, with every
    /// event of its catalog manager recorded in the order raised.
    /// </summary>
    sealed class CatalogEvents
    {
        readonly BlockingCollection<string> m_raised = new BlockingCollection<string>();

        /// <summary>
        /// Each CatalogEvents builds its own container, so the manager and its parts are not shared
        /// between instances.
        /// </summary>
        public readonly CompositionContainer Container = new CompositionContainer(new AssemblyCatalog(typeof(CatalogManager).Assembly));
        public readonly CatalogManager Manager;
        public readonly List<int> Progress = new List<int>();
        public ProductSupportInfo Product;
        public CatalogType Type;
        public string Failure;

        public CatalogEvents()
        {
            // GetExportedValue throws unless there is exactly one ICatalogManager export, and the
            // cast throws if that export is not a CatalogManager.
            Manager = (CatalogManager)Container.GetExportedValue<ICatalogManager>();
            // Each handler stores the event's values before adding the name, so once Next returns
            // a name, Product, Type or Failure already hold what that event carried.
            Manager.InitializeCompleteEvent += (s, e) => { Product = e.Value; Type = e.Value2; m_raised.Add("InitializeComplete"); };
            Manager.InitializeNoInternetFailureEvent += (s, e) => { Product = e.Value; m_raised.Add("InitializeNoInternetFailure"); };
            Manager.InitializeWebCatalogFailureEvent += (s, e) => m_raised.Add("InitializeWebCatalogFailure");
            Manager.InitializeFailureEvent += (s, e) => m_raised.Add("InitializeFailure");
            Manager.InitializeCancelCompleteEvent += (s, e) => m_raised.Add("InitializeCancelComplete");
            // Status steps go to Progress instead of the queue, so they never come between the
            // names Next returns; the lock guards the list while handlers add to it.
            Manager.DownloadPackageStatusEvent += (s, e) => { lock (Progress) Progress.Add(e.Value.CurrentStep); };
            Manager.DownloadPackageCompleteEvent += (s, e) => m_raised.Add("DownloadPackageComplete");
            Manager.DownloadPackageFailureEvent += (s, e) => { Failure = e.Value; m_raised.Add("DownloadPackageFailure"); };
            Manager.DownloadPackageCancelCompleteEvent += (s, e) => m_raised.Add("DownloadPackageCancelComplete");
            Manager.StartInstallCompleteEvent += (s, e) => m_raised.Add("StartInstallComplete");
            Manager.InstallCompleteEvent += (s, e) => m_raised.Add("InstallComplete");
            Manager.StartInstallFailedEvent += (s, e) => { Failure = e.Value; m_raised.Add("StartInstallFailed"); };
        }

        /// <summary>The next event raised, within 30 s.</summary>
        public string Next()
        {
            string name;
            // TryTake waits up to 30000 ms; on timeout the assertion fails the test rather than
            // returning a null name.
            Assert.True(m_raised.TryTake(out name, 30000), "no event was raised");
            return name;
        }

        /// <summary>An http address on this machine where nothing listens.</summary>
        public static string ClosedAddress()
        {
            return "http://127.0.0.1:" + FreePort() + "/";
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick an unused loopback port; the listener is stopped at
            // once, so nothing listens on that port when it is returned.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
