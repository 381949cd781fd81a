/*
 * Models the entries of a dashboard node list as three kinds of node: a device, a folder grouping
 * devices by category, and a favourite folder. Each node exposes a NodeType tag and a display name
 * through the shared abstract base, so callers can hold all kinds in one collection and branch on
 * the tag. A device node reads its name and device from the view model it wraps. The two folder
 * kinds store their own names and wrap a view model built from null.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using System.Windows;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel {
    /// <summary>
    /// Base of every node. DVM is assigned once in the constructor and cannot be changed
    /// afterwards.
    /// </summary>
    public abstract class Node {
        public Node(NodeViewModel nodeViewModel) {
            this.DVM = nodeViewModel;
        }
        public NodeViewModel DVM { get; private set; }
        public abstract NodeType NodeType { get; }
        public abstract string DisplayName { get; }
    }

    public sealed class DeviceNode : Node {
        public DeviceNode(NodeViewModel deviceViewModel) : base(deviceViewModel) {
            // The base constructor has already stored DVM, which Device reads here to get the UID.
            // The folder IDs are fetched only once, so FavoriteFolderCount reflects membership at
            // construction time.
            BelongsToFavoriteFolders = App.Favorites.GetFavoriteFolderIdsForDevice(this.Device.CCDeviceUID);
        }

        public override NodeType NodeType { get { return NodeType.Device; } }
        public override string DisplayName { get { return DVM.DisplayName; } }
        public CCDevice Device { get { return DVM.Device; } }
        /// <summary>
        /// Assigned only in the constructor. FavoriteFolderCount enumerates it again on every read.
        /// </summary>
        internal IEnumerable<int> BelongsToFavoriteFolders { get; private set; }
        /// <summary>Gets the number of favourite folders the device belongs to, for the tile's tooltip.</summary>
        public int FavoriteFolderCount { get { return BelongsToFavoriteFolders.Count(); } }
    }

    public sealed class CategoryFolderNode : Node {
        /// <summary>
        /// Passes a view model built from null because this node takes its name from the category
        /// rather than from a device.
        /// </summary>
        public CategoryFolderNode(DeviceCategory category) : base(new NodeViewModel(null)) {
            this.CategoryFolderType = category;
            // Resolves the localized name once from application resources, which requires
            // Application.Current to be available. Any category without its own case falls to the
            // MainUI_Unknown key. FindResource throws if a key is missing.
            switch (category) {
                case DeviceCategory.Audio: categoryName = (string)Application.Current.FindResource("MainUI_Audio"); break;
                case DeviceCategory.Camera: categoryName = (string)Application.Current.FindResource("MainUI_Camera"); break;
                case DeviceCategory.Computer: categoryName = (string)Application.Current.FindResource("MainUI_Computer"); break;
                case DeviceCategory.Display: categoryName = (string)Application.Current.FindResource("MainUI_Display"); break;
                case DeviceCategory.Gaming: categoryName = (string)Application.Current.FindResource("MainUI_Gaming"); break;
                case DeviceCategory.Input: categoryName = (string)Application.Current.FindResource("MainUI_Input"); break;
                case DeviceCategory.Multimedia: categoryName = (string)Application.Current.FindResource("MainUI_Multimedia"); break;
                case DeviceCategory.Network: categoryName = (string)Application.Current.FindResource("MainUI_Network"); break;
                case DeviceCategory.Other: categoryName = (string)Application.Current.FindResource("MainUI_Other"); break;
                case DeviceCategory.Phone: categoryName = (string)Application.Current.FindResource("MainUI_Phone"); break;
                case DeviceCategory.Print: categoryName = (string)Application.Current.FindResource("MainUI_Print"); break;
                case DeviceCategory.Storage: categoryName = (string)Application.Current.FindResource("MainUI_Storage"); break;
                default: categoryName = (string)Application.Current.FindResource("MainUI_Unknown"); break;
            }
        }
        public override NodeType NodeType { get { return NodeType.CategoryFolder; } }
        public DeviceCategory CategoryFolderType { get; private set; }
        public override string DisplayName { get { return categoryName; } }
        /// <summary>Gets the category's image, for the folder's tile.</summary>
        public ImageSource Image { get { return ImageHelper.GetCategoryImage(CategoryFolderType); } }

        /// <summary>
        /// Holds the resource string resolved in the constructor, which DisplayName returns.
        /// </summary>
        private string categoryName;
    }

    public sealed class FavoriteFolderNode : Node {
        /// <summary>
        /// Stores the given ID and name as passed. DisplayName returns this name unchanged.
        /// </summary>
        public FavoriteFolderNode(int folderId, string displayName) : base(new NodeViewModel(null)) {
            this.FavoriteFolderID = folderId;
            this.displayName = displayName;
        }
        public override NodeType NodeType { get { return NodeType.FavoriteFolder; } }
        internal int FavoriteFolderID { get; private set; }
        public override string DisplayName { get { return displayName; } }

        private string displayName;
    }
} // Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
