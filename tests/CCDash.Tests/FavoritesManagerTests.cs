using System.Linq;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using Xunit;

namespace CCDash.Tests
{
    public class FavoritesManagerTests
    {
        [Fact]
        public void CopyAndMoveBetweenFolders_AreSavedAndReadBack()
        {
            string saved = null;
            var favorites = new FavoritesManager(null, data => saved = data);
            Assert.True(favorites.ToggleFavorite("dev1", "Laptop"));
            int work = favorites.CreateFolder("Work");

            Assert.True(favorites.CopyDevice("dev1", work));
            Assert.False(favorites.CopyDevice("dev1", work));
            Assert.Equal(new[] { FavoritesManager.RootFolderId, work }, favorites.GetFavoriteFolderIdsForDevice("dev1").OrderBy(i => i));

            favorites.MoveDevice("dev1", work, FavoritesManager.RootFolderId);
            Assert.Equal(new[] { FavoritesManager.RootFolderId }, favorites.GetFavoriteFolderIdsForDevice("dev1"));
            favorites.MoveDevice("dev1", FavoritesManager.RootFolderId, work);
            favorites.RenameFolder(work, "Office");

            var reloaded = new FavoritesManager(saved, null);
            Assert.Equal(new[] { work }, reloaded.GetFavoriteFolderIdsForDevice("dev1"));
            Assert.Equal("Office", reloaded.Folders[work]);
            Assert.Equal("Laptop", reloaded.GetFavoriteDeviceName("dev1"));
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
            favorites.MoveDevice("only-in-games", FavoritesManager.RootFolderId, games);
            favorites.ToggleFavorite("in-both", "TV");
            favorites.MoveDevice("in-both", FavoritesManager.RootFolderId, games);
            favorites.CopyDevice("in-both", home);

            favorites.DeleteFolder(games, keepFavorites);

            Assert.False(favorites.Folders.ContainsKey(games));
            Assert.Equal(keepFavorites, favorites.IsFavorite("only-in-games"));
            Assert.Equal(keepFavorites ? new[] { FavoritesManager.RootFolderId, home } : new[] { home },
                         favorites.GetFavoriteFolderIdsForDevice("in-both").OrderBy(i => i));
        }
    }
}
