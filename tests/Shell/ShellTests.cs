/*
 * Checks the shell: ApplicationCloseStrategy running the shutdown tasks of every extension's
 * screens, the window title taken from the first InstallerConfig.xml found, and ShellViewModel
 * hosting the single enabled extension and acting on its messages. Test doubles record what
 * happens: Task logs each run and ShellStates collects the states the shell publishes. A config
 * copy beside the assemblies, written by one test, is deleted in Dispose so it cannot change the
 * title later tests see.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using Caliburn.Micro;
using IXVEVO.ZENLELIX.Contracts;
using IXVEVO.ZENLELIX.Contracts.Messages;
using IXVEVO.ZENLELIX.Localization;
using IXVEVO.ZENLELIX.Localization.Resources;
using IXVEVO.ZENLELIX.Shell.Framework;
using IXVEVO.ZENLELIX.Shell.Utility;
using IXVEVO.ZENLELIX.Shell.ViewModels;
using Xunit;

namespace IXVEVO.ZENLELIX.Tests.Shell
{
    public class ShellTests : IDisposable
    {
        /// <summary>
        /// A config here takes priority over the media one when the title is chosen.
        /// </summary>
        static readonly string BesideAssemblies = Path.Combine(Path.GetDirectoryName(typeof(ShellTests).Assembly.Location), "InstallerConfig.xml");

        public ShellTests()
        {
            Media.Prepare();
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test; File.Delete does nothing when the file is
            // absent.
            File.Delete(BesideAssemblies);
        }

        /// <summary>A shutdown task that records its run and completes, cancelled or not.</summary>
        class Task : IResult
        {
            readonly List<string> m_log;
            readonly string m_name;
            readonly bool m_cancel;

            public Task(List<string> log, string name, bool cancel = false)
            {
                m_log = log;
                m_name = name;
                m_cancel = cancel;
            }

            /// <summary>
            /// Starts with an empty delegate so raising it needs no null check.
            /// </summary>
            public event EventHandler<ResultCompletionEventArgs> Completed = delegate { };

            public void Execute(ActionExecutionContext context)
            {
                m_log.Add(m_name);
                // Raises Completed before returning, so a whole strategy run finishes inside
                // Execute and the asserts can follow at once.
                Completed(this, new ResultCompletionEventArgs { WasCancelled = m_cancel });
            }
        }

        class ClosingScreen : Screen, IExtensionScreen, IHaveShutdownTask
        {
            public IResult Task;

            /// <summary>
            /// Hands the strategy whichever task the test assigned.
            /// </summary>
            public IResult GetShutdownTask()
            {
                return Task;
            }
        }

        class ConductingExtension : Conductor<IExtensionScreen>.Collection.OneActive, IExtension
        {
            /// <summary>
            /// Wraps each task in its own screen, so an extension given no tasks has no screens.
            /// </summary>
            public ConductingExtension(params IResult[] tasks)
            {
                foreach (var task in tasks)
                {
                    Items.Add(new ClosingScreen { Task = task });
                }
            }
        }

        [Fact]
        public void CloseStrategyRunsEveryShutdownTaskInOrderUnlessOneIsCancelled()
        {
            var log = new List<string>();
            var answers = new List<bool>();
            var strategy = new ApplicationCloseStrategy();
            var extensions = new IExtension[]
            {
                new ConductingExtension(new Task(log, "a"), new Task(log, "b")),
                new ConductingExtension(),
                new ConductingExtension(new Task(log, "c"))
            };
            // Records each answer the callback receives; when every task completes, exactly one
            // true answer is expected.
            strategy.Execute(extensions, (canClose, toClose) => answers.Add(canClose));
            Assert.Equal(new[] { "a", "b", "c" }, log);
            Assert.Equal(new[] { true }, answers);

            log.Clear();
            answers.Clear();
            // The first task now reports cancellation: b and c never run, and no true answer is
            // given.
            extensions[0] = new ConductingExtension(new Task(log, "a", cancel: true), new Task(log, "b"));
            strategy.Execute(extensions, (canClose, toClose) => answers.Add(canClose));
            Assert.Equal(new[] { "a" }, log);
            Assert.DoesNotContain(true, answers);
        }

        [Fact]
        public void TitleComesFromTheInstallConfigFoundFirstElseFromUIStrings()
        {
            // Registers the UIStrings resources so the fallback title can be found.
            ResourceManagerService.RegisterManager("UIStrings", UIStrings.ResourceManager, true);
            var container = new CompositionContainer(Composition.Catalog(typeof(IUtility).Assembly));
            var utility = container.GetExportedValue<IUtility>();
            // With only the media config present, its title is used.
            Assert.Equal("Sample Printer Software", utility.GetInstallConfigInfo());

            File.WriteAllText(BesideAssemblies, File.ReadAllText(Media.InstallerConfig).Replace("Sample Printer Software", "Beside the assemblies"));
            Assert.Equal("Beside the assemblies", utility.GetInstallConfigInfo());

            // An empty title in the config beside the assemblies falls back to the UIStrings text
            // rather than to the media config's title.
            File.WriteAllText(BesideAssemblies, File.ReadAllText(Media.InstallerConfig).Replace("Sample Printer Software", ""));
            Assert.Equal("Software Installation", utility.GetInstallConfigInfo());

            File.Delete(BesideAssemblies);
            File.Delete(Media.InstallerConfig);
            // With no config anywhere, the UIStrings text is used.
            Assert.Equal("Software Installation", utility.GetInstallConfigInfo());
        }

        class TestUtility : IUtility
        {
            public void GetCommandLineArgs()
            {
            }

            public string GetInstallConfigInfo()
            {
                // A fixed title, so the shell's DisplayName can be checked exactly.
                return "Media title";
            }
        }

        /// <summary>
        /// Only this export must end up in the shell's items, even though the disabled one has the
        /// higher Priority value.
        /// </summary>
        [Export(typeof(IExtension))]
        [UIShellExtension(TypeofExtension = ExtensionType.Portrait, IsEnabled = true, Priority = 0, Order = 0)]
        public class EnabledExtension : Conductor<IExtensionScreen>.Collection.OneActive, IExtension
        {
        }

        [Export(typeof(IExtension))]
        [UIShellExtension(TypeofExtension = ExtensionType.Portrait, IsEnabled = false, Priority = 1, Order = 0)]
        public class DisabledExtension : Conductor<IExtensionScreen>.Collection.OneActive, IExtension
        {
        }

        class ShellStates : IHandle<ShellStateMessage>
        {
            public readonly List<State> Received = new List<State>();

            public void Handle(ShellStateMessage message)
            {
                Received.Add(message.CurrentState);
            }
        }

        [Fact]
        public void RootViewModelHostsTheEnabledExtensionAndAnswersItsMessages()
        {
            var container = new CompositionContainer(new AggregateCatalog(
                Composition.Catalog(typeof(IShell).Assembly, typeof(IUtility).Assembly.GetType("IXVEVO.ZENLELIX.Shell.Utility.Utility")),
                new TypeCatalog(typeof(EnabledExtension), typeof(DisabledExtension))));
            var events = new EventAggregator();
            var batch = new CompositionBatch();
            batch.AddExportedValue<IEventAggregator>(events);
            // TestUtility is supplied through the batch as the IUtility export.
            batch.AddExportedValue<IUtility>(new TestUtility());
            container.Compose(batch);
            var states = new ShellStates();
            events.Subscribe(states);

            var shell = (ShellViewModel)container.GetExportedValue<IShell>();
            shell.Activate();
            Assert.Equal("Media title", shell.DisplayName);
            var extension = Assert.IsType<EnabledExtension>(Assert.Single(shell.Items));
            Assert.True(extension.IsActive);

            events.Publish(new ActivityMessage { CurrentActivity = Activity.ChangeTitle, CurrentActivityData = new ActivityData { WindowTitle = "Changed" } });
            Assert.Equal("Changed", shell.DisplayName);

            // A website launch to a closed address fails, and the shell answers with exactly one
            // ActivateFailed state.
            events.Publish(new ActivityMessage { CurrentActivity = Activity.LaunchWebsite, CurrentActivityData = new ActivityData { Websiteurl = CatalogEvents.ClosedAddress() } });
            Assert.Equal(State.ActivateFailed, Assert.Single(states.Received));

            // ExtensionExit deactivates both the shell and the hosted extension.
            events.Publish(new ExtensionStateMessage { CurrentState = State.ExtensionExit });
            Assert.False(shell.IsActive);
            Assert.False(extension.IsActive);
        }
    }
}
