/*
 * Names why favorites get refreshed: startup, a device's favorite setting toggled, a folder
 * created, removed or renamed, or a device copied or moved.
 */
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public enum RefreshFavoriteReason
    {
        Initialization,
        DeviceFavoriteSettingToggled,
        FavoriteFolderCreated,
        FavoriteFolderRemoved,
        FavoriteFolderRenamed,
        FavoriteDeviceCopiedToFavoriteFolder,
        FavoriteDeviceMovedToFavoriteFolder,
        FavoriteDeviceCopiedToRootFolder,
        FavoriteDeviceMovedToRootFolder,
    }
}
