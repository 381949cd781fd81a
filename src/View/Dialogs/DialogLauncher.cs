using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Opens the Options window and the dialogs of the main window, the device menu and the
    /// favourites groups, and applies what the user confirms.
    /// </summary>
    public static class DialogLauncher
    {
        /// <summary>
        /// Opens the Options window over the main window.
        /// </summary>
        public static void ShowOptions()
        {
            new OptionsView { Owner = App.MainWindow }.ShowDialog();
        }

        /// <summary>
        /// Shows the program's name and version.
        /// </summary>
        public static void ShowAbout()
        {
            Show("About", DialogButtonType.Ok, DialogButtonType.NONE, new AboutDialogContent());
        }

        /// <summary>
        /// Asks whether to block a device, then blocks it: the data store drops it from the device list.
        /// </summary>
        public static void BlockDevice(DeviceNode node)
        {
            BlockDeviceDialogContent content = new BlockDeviceDialogContent
            {
                DataContext = new BlockDeviceDialogViewModel { TheNode = node }
            };
            if (Show("Block Device", DialogButtonType.Block, DialogButtonType.Cancel, content) == DialogButtonType.Block)
            {
                ((DataStore)App.DataStore).BlockDevice(node.Device.CCDeviceUID);
            }
        }

        /// <summary>
        /// Asks for the name shown for a device, or for its original name, and keeps it in the data store.
        /// </summary>
        public static void RenameDevice(DeviceNode node)
        {
            RenameDeviceDialogViewModel viewModel = new RenameDeviceDialogViewModel
            {
                TheNode = node,
                DeviceName = node.DisplayName,
                OriginalNameRadioButtonText = "Use the original name: " + node.Device.MiniDashDevice.Name,
                RadioButtonVisibility = node.DVM.CustomName == null ? Visibility.Collapsed : Visibility.Visible
            };
            RenameDeviceDialogContent content = new RenameDeviceDialogContent { DataContext = viewModel };
            if (Show("Rename Device", DialogButtonType.Ok, DialogButtonType.Cancel, content) == DialogButtonType.Ok)
            {
                string name = content.UseOriginalName ? null : viewModel.DeviceName.Trim();
                ((DataStore)App.DataStore).RenameDevice(node.Device.CCDeviceUID, name);
                node.DVM.CustomName = name;
                node.DVM.Refresh();
            }
        }

        /// <summary>
        /// Asks for the name other devices see for this PC and advertises it.
        /// </summary>
        public static void SetComputerName()
        {
            SetComputerNameDialogViewModel viewModel = new SetComputerNameDialogViewModel
            {
                TheNode = App.DataStore.LocalDeviceNode,
                ComputerName = App.PanLibrary.AdvertisedName
            };
            SetComputerNameDialogContent content = new SetComputerNameDialogContent { DataContext = viewModel };
            if (Show("Set Computer Name", DialogButtonType.Ok, DialogButtonType.Cancel, content) == DialogButtonType.Ok)
            {
                App.PanLibrary.AdvertisedName = viewModel.ComputerName.Trim();
                App.DataStore.LocalDevice.Refresh();
            }
        }

        /// <summary>
        /// Asks for a name and adds a favourites group of that name.
        /// </summary>
        public static void AddGroup()
        {
            AddGroupDialogViewModel viewModel = new AddGroupDialogViewModel();
            GroupNameDialogContent content = new GroupNameDialogContent(HelpTopicsEnum.Dialog_AddFolder, "Name of the new group:") { DataContext = viewModel };
            if (Show("Add Group", DialogButtonType.Add, DialogButtonType.Cancel, content) == DialogButtonType.Add)
            {
                App.Favorites.CreateFolder(viewModel.GroupName.Trim());
            }
        }

        /// <summary>
        /// Asks for a new name of a favourites group and renames it.
        /// </summary>
        public static void RenameGroup(FavoriteFolderNode node)
        {
            RenameGroupDialogViewModel viewModel = new RenameGroupDialogViewModel { TheNode = node, GroupName = node.DisplayName };
            GroupNameDialogContent content = new GroupNameDialogContent(HelpTopicsEnum.Dialog_RenameFolder, "New name of the group:") { DataContext = viewModel };
            if (Show("Rename Group", DialogButtonType.Ok, DialogButtonType.Cancel, content) == DialogButtonType.Ok)
            {
                App.Favorites.RenameFolder(node.FavoriteFolderID, viewModel.GroupName.Trim());
            }
        }

        /// <summary>
        /// Asks whether to keep the favourites of a group, then deletes the group.
        /// </summary>
        public static void DeleteGroup(FavoriteFolderNode node)
        {
            DeleteGroupDialogContent content = new DeleteGroupDialogContent
            {
                DataContext = new DeleteGroupDialogViewModel { TheNode = node }
            };
            if (Show("Delete Group", DialogButtonType.Delete, DialogButtonType.Cancel, content) == DialogButtonType.Delete)
            {
                App.Favorites.DeleteFolder(node.FavoriteFolderID, content.SaveFavoritesRadioButton.IsChecked == true);
            }
        }

        /// <summary>
        /// Shows a content in a BaseDialog over the main window and returns the button the user chose.
        /// </summary>
        private static DialogButtonType Show(string title, DialogButtonType button1, DialogButtonType button2, object content)
        {
            BaseDialog dialog = new BaseDialog(title, button1, button2, DialogButtonType.NONE, content) { Owner = App.MainWindow };
            dialog.ShowDialog();
            return dialog.DialogResult;
        }
    }
}
