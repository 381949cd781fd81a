namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Scan status
    /// </summary>
    public enum ScanStatus : int
    {
        /// <summary>
        /// Scan not started
        /// </summary>
        ScanNotStarted, 

        /// <summary>
        /// Scan started
        /// </summary>
        ScanStarted, 

        /// <summary>
        /// Scan completed
        /// </summary>
        ScanCompleted
    }
}
