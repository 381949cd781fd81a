namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// Identifers of different info messages arranged by panels
    /// </summary>
    public enum InfoMsgEnum
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Info message displayed in Dashboard when Windows Wireless Networking is disabled.
        /// </summary>
        AdapterNotAvailableMsg,

        /// <summary>
        /// Info message displayed in Dashboard when Windows Wireless Adapter HW radio switch is disabled.
        /// </summary>
        HardwareRadioSwitchOffMsg,

        #region DashboardNearby

        /// <summary>
        /// Info message in NearbyListBox informing the category folder being browsed is empty.
        /// </summary>
        EmptyCategoryFolderMsg,

        /// <summary>
        /// Info message in NearbyListBox when no specified category to be searched for.
        /// </summary>
        NoCategorySearchCriteriaMsg,

        /// <summary>
        /// Info message in NearbyListBox when no specified device to be searched for.
        /// </summary>
        NoNearbySearchCriteriaMsg,

        /// <summary>
        /// Info message in Dashboard for not having any nearby device located at Nearby Category.
        /// </summary>
        NoNearbyDetectedMsgWithRefreshMsg,

        /// <summary>
        /// Info message in NearbyListBox for not being able to find any devices.
        /// </summary>
        NoNearbyDetectedMsgWithMyWiFiOnMsg,
        #endregion

        #region DashboardFavorite

        /// <summary>
        /// Info message in FavoritesListBox informing the category folder being browsed is empty.
        /// </summary>
        EmptyFavoriteFolderMsg,

        /// <summary>
        /// Variant of EmptyFavoriteFolderMsg with a tip. Values are implicit from None = 0, and the
        /// regions do not affect numbering.
        /// </summary>
        EmptyFavoriteFolderMsgWithTip,

        /// <summary>
        /// Info message in FavoritesListBox when no favorite device was previously added.
        /// </summary>
        NoFavoritesDefinedMsg,

        /// <summary>
        /// Info message in FavoritesListBox when currently using a search criteria that does not match any favorite device added to the list.
        /// </summary>
        NoFavoritesSearchCriteriaMsg,

        /// <summary>
        /// Info message in FavoritesListBox informing the device was not able to be located.
        /// </summary>
        NoFavoritesDetectedMsg,

        /// <summary>
        /// Variant of NoFavoritesDetectedMsg with a tip. Inserting a member shifts every later
        /// value.
        /// </summary>
        NoFavoritesDetectedMsgWithTip,
        #endregion

        /// <summary>
        /// Info message in Dashboard informing user that is searching for enabled devices nearby.
        /// </summary>
        SearchingForNearbyDevicesMsg
    }
}
