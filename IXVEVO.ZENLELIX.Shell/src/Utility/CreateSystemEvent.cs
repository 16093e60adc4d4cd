/*
 * Creates a named, system-wide auto-reset wait handle during construction, using the name from the
 * "event" app setting, and closes it again in CloseEvent.
 */
using System;
using System.Configuration;
using System.Threading;
using NLog;

namespace IXVEVO.ZENLELIX.Shell.Utility {
    public class CreateSystemEvent {

        public CreateSystemEvent() {
            m_eventName = GetEvent();
            if (m_eventName != null) {
                if (m_eventName.Length == 0) {
                    Log.Info("EventName is empty, Not creating event");
                    return;
                }

                // EventName keeps the bare configured name; only m_eventName gets the prefix.
                // Example: setting "Ready" on OS version 6.1 gives EventName "Ready" and a handle
                // named Global\Ready.
                EventName = m_eventName;

                // In Windows Vista User Account Control (UAC), we need a backslash separating
                // "Global" and events name.
                if (Environment.OSVersion.Version.Major >= 6) {
                    m_eventName = "Global\\" + m_eventName;
                }

                // Any exception here is logged and swallowed, leaving m_event null.
                CreateEvent(m_eventName);
            }
            else {
                Log.Info("EventName is null, Not creating event");
            }
        }

        public String EventName { get; private set; }

        public void CloseEvent() {
            Log.Info("Closing Event = Global\\"  + EventName);
            // When no event was created (missing or empty setting, or a failed create), m_event is
            // null and the resulting exception is caught and logged here.
            try {
                m_event.Close();
            }
            catch (Exception exc) {
                Log.Info("Caught exception when trying to close the event " + EventName);
                Log.Error(exc);
            }
        }

        public String GetEvent() {
            return ConfigurationManager.AppSettings["event"];
        }

        private void CreateEvent(String eventName) {
            Log.Info("Creating Event = " + eventName);
            try {
                // Starts non-signalled; if an event with this name already exists, the handle
                // opens that one instead of creating a new one.
                m_event = new EventWaitHandle(false, EventResetMode.AutoReset, eventName);
            }
            catch (Exception exc) {
                Log.Info("caught exception when trying to set the event " + eventName + ". will continue without an event");
                Log.Error(exc);
            }
        }

        private static readonly Logger Log = LogManager.GetLogger("CreateSystemEvent");

        private EventWaitHandle m_event;
        private string m_eventName;
    }
}
