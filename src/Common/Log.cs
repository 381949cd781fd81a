using System.Threading;
using MiniDashboardLib;


namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    /// <summary>
    /// Class used for threaded debug log output.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Contains the name of the module to use in log files created in MiniDashboardLib.
        /// </summary>
        private static string ModuleName;


        /// <summary>
        /// Initializes static members of the <see cref="Log"/> class.
        /// </summary>
        static Log()
        {
            // This module name goes with every entry passed to App.Controller.DebugLog.
            ModuleName = "Dashboard";
        }


        /// <summary>
        /// Class used for threaded log calls.
        /// </summary>
        private class LogEntry
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="LogEntry"/> class.
            /// </summary>
            /// <param name="logMsg">
            /// Message to log.
            /// </param>
            /// <param name="severity">
            /// Severity of log message.
            /// </param>
            public LogEntry(string logMsg, Enum_LogEntrySeverity severity)
            {
                this.LogMessage = logMsg;
                this.Severity = severity;
            }

            /// <summary>
            /// Gets or sets LogMessage.
            /// </summary>
            public string LogMessage { get; set; }
            
            /// <summary>
            /// Gets or sets Severity.
            /// </summary>
            public Enum_LogEntrySeverity Severity { get; set; }
        }


        /// <summary>
        /// Writes an entry to the debug log.
        /// </summary>
        /// <param name="logMsg">
        /// Message to log.
        /// </param>
        /// <param name="severity">
        /// Severity of log message.
        /// </param>
        public static void WriteToLog(string logMsg, Enum_LogEntrySeverity severity)
        {
            // Entries are dropped silently while App.Controller is null.
            if (App.Controller != null)
            {
                // Work is queued on the thread pool so the caller never waits on logging. The
                // order in which entries are written is therefore not guaranteed.
                ThreadPool.QueueUserWorkItem(new WaitCallback(DoLog), new LogEntry(logMsg, severity));
            }
        }


        /// <summary>
        /// Writes a log entry.
        /// </summary>
        /// <param name="param">an instance of the LogEntry object</param>
        private static void DoLog(object param)
        {
            // Every exception is swallowed, because an unhandled exception on a thread-pool thread
            // would end the process.
            try
            {
                // Checked again because the entry runs later, on another thread.
                if (App.Controller != null)
                {
                    App.Controller.DebugLog(ModuleName, ((LogEntry)param).LogMessage, ((LogEntry)param).Severity);
                }
            }
            catch (System.Exception)
            {
                // Ignore exceptions to avoid any crash due to cross-domain exception
            }
        }
    }
}
