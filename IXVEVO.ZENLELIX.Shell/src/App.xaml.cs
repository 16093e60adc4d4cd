/*
 * Limits the shell to one running instance through a named system mutex, then creates the
 * Caliburn.Micro bootstrapper and makes WPF use the current culture. The mutex check runs first in
 * the App constructor, so a second process exits with code -1 before any bootstrapper or window
 * exists.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using NLog;
using IXVEVO.ZENLELIX.Shell;
using IXVEVO.ZENLELIX.Shell.Utility;

namespace IXVEVO.ZENLELIX.Shell {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        public static String[] CommandLineArgs = null;
        public static String CommandLineArgsRaw = String.Empty;

        private UIShellBootstrapper m_bootstrapper;
        public App() {
            Log.Trace("Started");

            ApplicationMutex mutex = new ApplicationMutex();
            mutex.TestAndExit();
            m_bootstrapper = new UIShellBootstrapper();

            // Apply the current culture to the current thread
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            if (currentCulture != null) {
                Thread.CurrentThread.CurrentCulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentCulture;
            }

            // WPF elements default their Language to en-US, so bindings would otherwise format
            // numbers and dates in that culture rather than the user's.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        private static readonly Logger Log = LogManager.GetLogger("ZENLELIXShell.App");
    }

    class ApplicationMutex {
        private static readonly Logger Log = LogManager.GetLogger("ApplicationMutex");
        private const string MUTEX_NAME = "hpcsishellMutex";
        /// <summary>
        /// Static, so the Mutex stays referenced after IsAvailable returns, for as long as the
        /// process runs.
        /// </summary>
        private static Mutex mutex = null;

        public ApplicationMutex() {
        }

        public void TestAndExit() {

            if( IsAvailable() ) {
                return;
            }

            Log.Info("Another instance of the zenlelix_shell was detected.");
            Environment.Exit(-1);
            return;
        }

        private Boolean IsAvailable() {
            bool createdMutex = false;
            try {
                // Takes initial ownership; createdMutex is true only if no mutex of this name
                // existed yet. If the constructor throws, createdMutex stays false and the process
                // is treated as a second instance.
                mutex = new Mutex( true, MUTEX_NAME, out createdMutex);
            }
            catch( Exception ex ) {
                Log.Info( "Exception in ApplicationMutex:IsAvailable()" + ex.Message );
                if( mutex != null ) {
                    try {
                        mutex.ReleaseMutex();
                    }
                    catch {
                        Log.Info( "Exception in ApplicationMutex:IsAvailable()" + ex.Message );
                    }
                }
            }
            return createdMutex;
        }
    }
}
