namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// The delegate for changes to the favorite info.
    /// </summary>
    /// <param name="refreshReason">The reason for the refresh.</param>
    /// <param name="deviceNode">The DVM in question.</param>
    public delegate void FavoriteInfoChangedDelegate(RefreshFavoriteReason refreshReason, DeviceNode deviceNode);
}
