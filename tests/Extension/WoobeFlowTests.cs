using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using IXVEVO.ZENLELIX.Contracts.Messages;
using IXVEVO.ZENLELIX.InstanceUpdateCore.HPUCCatalogService;
using IXVEVO.ZENLELIX.InstanceUpdateExtension.ViewModels;
using Xunit;

namespace IXVEVO.ZENLELIX.Tests.Extension
{
    public class WoobeFlowTests
    {
        /// <summary>
        /// The flow, run in an application domain whose configuration turns UseWoobe on (a process
        /// reads its configuration once): what the extension showed and asked for.
        /// </summary>
        public class Flow : MarshalByRefObject
        {
            public string[] Run(State shellAnswer)
            {
                // Mono's System.Web.Services, at its first proxy, hands the configuration over to
                // System.Web's, which in a domain without an entry assembly reads machine.config
                // alone: this domain's own is handed back.
                var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
                var own = system.GetValue(null);
                new CCatalogService().Dispose();
                system.SetValue(null, own);

                Media.Prepare();
                var run = new ExtensionRun(CatalogEvents.ClosedAddress());
                var seen = new List<string> { run.Overlay, run.Activities.Single().CurrentActivityData.WindowTitle };
                run.Screen<WoobeOverlayViewModel>().UserAgree();
                Wait.Until(() => run.Activities.Count == 2, "website asked for");
                var launch = run.Activities[1];
                seen.Add(launch.CurrentActivity + " " + launch.CurrentActivityData.Websiteurl);
                run.Events.Publish(new ShellStateMessage { CurrentState = shellAnswer });
                seen.Add(run.Exited.IsSet ? "exited" : run.Overlay);
                return seen.ToArray();
            }
        }

        static string[] RunFlow(State shellAnswer)
        {
            var setup = new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(typeof(Flow).Assembly.Location),
                ConfigurationFile = WebServiceRun.TestData("woobe.config")
            };
            var domain = AppDomain.CreateDomain("woobe", null, setup);
            try
            {
                var flow = (Flow)domain.CreateInstanceAndUnwrap(typeof(Flow).Assembly.FullName, typeof(Flow).FullName);
                return flow.Run(shellAnswer);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void WoobeFlowLaunchesTheMediaWelcomeSiteAndExitsOnceTheShellOpensIt()
        {
            Assert.Equal(new[] { "WoobeOverlayViewModel", "ePrintCenter", "LaunchWebsite http://welcome.example/setup", "exited" }, RunFlow(State.Activating));
            Assert.Equal("FailureOverlayViewModel", RunFlow(State.ActivateFailed).Last());
        }
    }
}
