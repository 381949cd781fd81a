namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Used for when the DownloadFolder changes.
    /// </summary>
    public delegate void DownloadFolderChangedDelegate();
}
