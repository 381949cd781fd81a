namespace Intel.Wireless.ComputeContinuum.Dashboard.Service
{
    using System;

    /// <summary>
    /// The LogEventArgs class
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        /// <summary>
        /// The Log message text 
        /// </summary>
        public string text;
    }
}
