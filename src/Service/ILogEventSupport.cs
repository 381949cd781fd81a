namespace Intel.Wireless.ComputeContinuum.Dashboard.Service
{
    /// <summary>
    /// Handler for log events.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void LogEventHandler(object sender, LogEventArgs e);

    /// <summary>
    /// Defines the received byte[] for FT service 
    /// and chat service
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="bytesReceived"></param>
    public delegate void ReceiveBytesHandler(object sender, byte[] bytesReceived);
}
