/*
 * Opens URLs by starting a process and checks whether a URL answers a web request, exported to MEF
 * as IWebLauncher.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Net;
using NLog;

namespace IXVEVO.ZENLELIX.Shell.Utility {
    [Export(typeof(IWebLauncher))]
    public sealed class WebLauncher : IWebLauncher {

        #region CTOR
        public WebLauncher() {
            m_displayName = ToString();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// <para> Open the given URL, falling back to explorer if the direct start fails </para>
        /// </summary>
        /// <returns>returns true if success, false if not </returns>
        public Boolean LaunchSite(String url) {

            Log.Info(String.Format("{0} ---> Opening URL {1}", m_displayName, url));
            var p = new Process { EnableRaisingEvents = false };
            p.StartInfo.FileName = url;
            // Returns false only when both the direct start and the explorer.exe fallback throw;
            // the finally disposes p on every path, including that early return.
            try {
                p.Start();
            }
            catch (Exception exc) {
                Log.Error(exc); 
                try {
                    Log.Info("attempting to use Process start on exporer ");
                    // Process.Start can return null when no new process is started, hence the
                    // null-conditional Dispose.
                    Process.Start(new ProcessStartInfo("explorer.exe", url))?.Dispose();
                }
                catch( Exception exc2 ) {
                    Log.Error(exc2);
                    return false;
                }
            }
            finally {
                p.Dispose();
            }
            return true;
        }

        public Boolean CanConnectToSite( String url ) {
            Log.Info(String.Format("{0} ---> Connecting to: {1}", m_displayName, url));
            using (var client = new WebClient()) {
                try {
                    // Downloads the whole response body just to test reachability; any exception,
                    // including a malformed URL or an HTTP error status, yields false.
                    client.DownloadString(url);
                }
                catch {
                    return false;
                }
                return true;
            }
        }
        #endregion

        #region LOGGING

        private static readonly Logger Log = LogManager.GetLogger("WebLauncher");
        readonly String m_displayName;

        #endregion
    }
}
