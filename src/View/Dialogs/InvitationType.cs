namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Define possible options that user can choose when responding to a connecting request
    /// </summary>
    public enum InvitationType
    {
        /// <summary>
        /// Chat option
        /// </summary>
        Chat,

        /// <summary>
        /// File Transfer option
        /// </summary>
        FileTransfer,

        /// <summary>
        /// Establish only connection, not start service
        /// </summary>
        Connect
    }
}
