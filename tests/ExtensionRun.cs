using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using IXVEVO.ZENLELIX.Contracts;
using IXVEVO.ZENLELIX.Contracts.Messages;
using IXVEVO.ZENLELIX.InstanceUpdateCore;
using IXVEVO.ZENLELIX.InstanceUpdateExtension.Interfaces;
using IXVEVO.ZENLELIX.InstanceUpdateExtension.ViewModels;

namespace IXVEVO.ZENLELIX.Tests
{
    /// <summary>
    /// The InstanceUpdate extension as the shell runs it: its view models, the shell's and the
    /// core's exports composed by MEF in one container, the extension activated and its view
    /// attached. This run stands in for the shell's side of the messages: it records what the
    /// extension asks of the shell.
    /// </summary>
    sealed class ExtensionRun : IHandle<ActivityMessage>, IHandle<ExtensionStateMessage>
    {
        static ExtensionRun()
        {
            // Threads that reach the install are parked (see InstallSoftwareScreen).
            ThreadPool.SetMinThreads(32, 32);
        }

        readonly int m_thread = Thread.CurrentThread.ManagedThreadId;

        public readonly EventAggregator Events = new EventAggregator();
        public readonly CatalogManager Manager;
        public readonly InstanceUpdateExtensionViewModel Extension;
        public readonly List<ActivityMessage> Activities = new List<ActivityMessage>();
        public readonly ManualResetEventSlim Exited = new ManualResetEventSlim();
        public readonly ManualResetEventSlim Installing = new ManualResetEventSlim();

        public ExtensionRun(string internetCheckAddress)
        {
            var container = new CompositionContainer(new AggregateCatalog(
                Composition.Catalog(typeof(IShell).Assembly),
                new AssemblyCatalog(typeof(CatalogManager).Assembly),
                Composition.Catalog(typeof(InstanceUpdateExtensionViewModel).Assembly),
                new TypeCatalog(typeof(InstallSoftwareScreen))));
            var batch = new CompositionBatch();
            batch.AddExportedValue<IEventAggregator>(Events);
            container.Compose(batch);
            Manager = (CatalogManager)container.GetExportedValue<ICatalogManager>();
            Manager.InternetCheckAddress = internetCheckAddress;
            Events.Subscribe(this);

            Extension = (InstanceUpdateExtensionViewModel)container.GetExportedValues<IExtension>().Single();
            Extension.PropertyChanged += (s, e) =>
            {
                // Installing reads the WPF App, which cannot load here, and the exception would
                // end the test process on the catalog's thread: that thread stops here.
                if (e.PropertyName == "CurrentView" && Extension.CurrentView is InstallSoftwareScreen && Thread.CurrentThread.ManagedThreadId != m_thread)
                {
                    Installing.Set();
                    Thread.Sleep(Timeout.Infinite);
                }
            };
            Extension.Activate();
            Extension.AttachView(new object());
        }

        public T Screen<T>()
        {
            return Extension.Items.OfType<T>().Single();
        }

        public string Overlay => Extension.OverlayView?.DisplayName;

        public void Handle(ActivityMessage message)
        {
            lock (Activities)
            {
                Activities.Add(message);
            }
        }

        public void Handle(ExtensionStateMessage message)
        {
            if (message.CurrentState == State.ExtensionExit)
            {
                Exited.Set();
            }
        }
    }

    /// <summary>
    /// The install screen the extension shows when it goes on to install; the project has none yet.
    /// </summary>
    [ExtensionScreen(TypeofExtension = ScreenType.InstanceUpdateExtensionMain)]
    [Export(typeof(IExtensionScreen))]
    public class InstallSoftwareScreen : Screen, IExtensionScreen
    {
        public InstallSoftwareScreen()
        {
            DisplayName = "InstallSoftwareViewModel";
        }
    }
}
