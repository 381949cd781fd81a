/*
 * Tests FavoritesManager's favorites and folders: devices are added to the root, copied or moved
 * between folders, and folders are renamed and deleted. The first constructor argument is the
 * saved data to start from, and the second receives the data to save. A test can therefore build a
 * new manager from the captured string to check that changes were saved.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using MiniDashboardLib;
using Xunit;

namespace CCDash.Tests
{
    public class FavoritesManagerTests
    {
        /// <summary>
        /// A device node as the menus hand it; its constructor reads App, which needs WPF.
        /// </summary>
        private static DeviceNode NewNode(string uid, string name)
        {
            var node = (DeviceNode)FormatterServices.GetUninitializedObject(typeof(DeviceNode));
            // The DVM property is set through reflection on Node, giving the node a view model for
            // a device with the given UID and name.
            typeof(Node).GetProperty("DVM").SetValue(node, new NodeViewModel(new CCDevice(new Device { DeviceUID = uid, Name = name }, false)));
            return node;
        }

        [Fact]
        public void CopyAndMoveToGroups_AreSavedReportedAndReadBack()
        {
            string saved = null;
            var reasons = new List<RefreshFavoriteReason>();
            var favorites = new FavoritesManager(null, data => saved = data);
            favorites.FavoriteInfoChanged += (reason, node) => reasons.Add(reason);
            // ToggleFavorite returns true when it adds the device and false when it removes it, as
            // at the end.
            Assert.True(favorites.ToggleFavorite("dev1", "Laptop"));
            int work = favorites.CreateFolder("Work");
            int home = favorites.CreateFolder("Home");
            DeviceNode laptop = NewNode("dev1", "Laptop");

            favorites.CopyFavoriteDeviceToFavoriteFolder(laptop, work);
            Assert.Equal(RefreshFavoriteReason.FavoriteDeviceCopiedToFavoriteFolder, reasons.Last());
            // Copying into a folder that already holds the device returns false.
            Assert.False(favorites.CopyDevice("dev1", work));
            // After the copy the device is in both the root and Work; the ids are sorted so their
            // order plays no part in the check.
            Assert.Equal(new[] { FavoritesManager.RootFolderId, work }, new FavoritesManager(saved, null).GetFavoriteFolderIdsForDevice("dev1").OrderBy(i => i));

            favorites.MoveFavoriteDeviceToFavoriteFolder(laptop, work, home);
            Assert.Equal(new[] { FavoritesManager.RootFolderId, home }, new FavoritesManager(saved, null).GetFavoriteFolderIdsForDevice("dev1").OrderBy(i => i));
            Assert.Equal(RefreshFavoriteReason.FavoriteDeviceMovedToFavoriteFolder, reasons.Last());

            // Moving from Home to the root leaves the root as the device's only folder.
            favorites.MoveFavoriteDeviceToFavoriteRootFolder(laptop, home);
            Assert.Equal(new[] { FavoritesManager.RootFolderId }, favorites.GetFavoriteFolderIdsForDevice("dev1"));
            favorites.MoveDevice("dev1", FavoritesManager.RootFolderId, work);
            favorites.RenameFolder(work, "Office");

            var reloaded = new FavoritesManager(saved, null);
            Assert.Equal(new[] { work }, reloaded.GetFavoriteFolderIdsForDevice("dev1"));
            Assert.Equal("Office", reloaded.Folders[work]);
            Assert.Equal("Laptop", reloaded.GetFavoriteDeviceName("dev1"));
            // Toggling a favorite off takes it out of every folder, Work included.
            Assert.False(reloaded.ToggleFavorite("dev1", "Laptop"));
            Assert.Empty(reloaded.GetFavoriteFolderIdsForDevice("dev1"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DeleteFolder_KeepsItsDevicesInTheRootOrDropsThem(bool keepFavorites)
        {
            var favorites = new FavoritesManager(null, null);
            int games = favorites.CreateFolder("Games");
            int home = favorites.CreateFolder("Home");
            favorites.ToggleFavorite("only-in-games", "Console");
            // The Console device ends up only in Games, while the TV device is in Games and, by
            // copy, in Home.
            favorites.MoveDevice("only-in-games", FavoritesManager.RootFolderId, games);
            favorites.ToggleFavorite("in-both", "TV");
            favorites.MoveDevice("in-both", FavoritesManager.RootFolderId, games);
            favorites.CopyDevice("in-both", home);

            favorites.DeleteFolder(games, keepFavorites);

            Assert.False(favorites.Folders.ContainsKey(games));
            Assert.Equal(keepFavorites, favorites.IsFavorite("only-in-games"));
            // Keeping favorites puts the Games devices back in the root; dropping them removes
            // Console entirely and leaves TV only in Home.
            Assert.Equal(keepFavorites ? new[] { FavoritesManager.RootFolderId, home } : new[] { home },
                         favorites.GetFavoriteFolderIdsForDevice("in-both").OrderBy(i => i));
        }
    }
}
