/*
 * Holds a mutable set of filter settings, with a named default constant for most properties, which
 * the constructor copies in so that every new instance starts from the same known values.
 */
using System;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class CurrentFilters
    {
        #region Constants

        /// <summary>
        /// These are compile-time constants, so any other assembly that references them embeds
        /// their values when it is built.
        /// </summary>
        public const DeviceCategory DEFAULT_CurrentlyOpenedCategoryFolder = DeviceCategory.None;
        public const Int32 DEFAULT_CurrentlyOpenedFavoritesFolderId = -1;

        public const Boolean DEFAULT_GetCategoryFolders = false;
        public const Boolean DEFAULT_IncludeOfflineFavorites = false;
        public const Int32 DEFAULT_Range = 5;
        /// <summary>
        /// The default is null rather than an empty string, so a new instance carries no search
        /// text.
        /// </summary>
        public const String DEFAULT_SearchString = null;

        #endregion Constants

        #region Constructor

        /// <summary>
        /// IncludeOffline has no default constant and is not assigned here, so it keeps the Boolean
        /// default of false.
        /// </summary>
        public CurrentFilters()
        {
            // Set default values
            CurrentlyOpenedCategoryFolder = DEFAULT_CurrentlyOpenedCategoryFolder;
            CurrentlyOpenedFavoritesFolderId = DEFAULT_CurrentlyOpenedFavoritesFolderId;
            GetCategoryFolders = DEFAULT_GetCategoryFolders;
            IncludeOfflineFavorites = DEFAULT_IncludeOfflineFavorites;
            Range = DEFAULT_Range;
            SearchString = DEFAULT_SearchString;
        }

        #endregion Constructor

        #region Properties

        public Boolean GetCategoryFolders { get; set; }
        public DeviceCategory CurrentlyOpenedCategoryFolder { get; set; }
        public Boolean IncludeOfflineFavorites { get; set; }
        public Boolean IncludeOffline { get; set; }
        public String SearchString { get; set; }
        public Int32 Range { get; set; }
        public Int32 CurrentlyOpenedFavoritesFolderId { get; set; }

        #endregion Properties
    }
}
