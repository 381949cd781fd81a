/*
 * Tests the sync view models against a SyncManager stored at a fresh temporary path. Saving,
 * renaming and option changes are checked through the view model and then, where they must
 * persist, through a second SyncManager opened on the same path. Credentials need both a user name
 * and two matching passwords, and Login must match both the user name and the password. A rename
 * that clashes with another briefcase, ignoring letter case, is refused and leaves the tile as it
 * was. Sync options reach the job only when SaveChanges runs.
 */
using System.IO;
using Intel.FileSync;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using Xunit;

namespace CCDash.Tests
{
    public class SyncTests
    {
        [Fact]
        public void SyncSecurity_SavesOnlyWholeCredentials_AndLoginChecksThem()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var vm = new SyncSecurityViewModel(new SyncManager(path));
            Assert.Null(vm.UserName);

            // A null user name is refused before the passwords are compared.
            Assert.False(vm.SaveCredentials("pw", "pw"));
            Assert.Equal("Enter a user name and a password", vm.ErrorMessage);
            vm.UserName = "ann";
            Assert.False(vm.SaveCredentials("pw", "px"));
            Assert.Equal("The passwords do not match", vm.ErrorMessage);
            Assert.True(vm.SaveCredentials("pw", "pw"));

            // A second manager on the same file shows that the user name was written to disk.
            var login = new SyncSecurityViewModel(new SyncManager(path));
            Assert.Equal("ann", login.UserName);
            Assert.False(login.Login("px"));
            Assert.Equal("The user name or password is not correct", login.ErrorMessage);
            Assert.True(login.Login("pw"));
            // The right password under another user name is refused.
            login.UserName = "bob";
            Assert.False(login.Login("pw"));
            File.Delete(path);
        }

        [Fact]
        public void Rename_RefusesATakenName_ThenRenamesAndShowsTheNewName()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            SyncManager manager = new SyncManager(path);
            manager.CreateBriefcase("Work");
            Briefcase home = manager.CreateBriefcase("Home");
            var tile = new SyncBriefcaseViewModel(home, home.Name, 1);

            // "work" differs from "Work" only in case, yet counts as taken.
            var rename = new SyncBriefcaseRenameViewModel(tile) { NewName = "work" };
            Assert.False(rename.Save());
            Assert.Equal("A briefcase with that name already exists", rename.ErrorMessage);
            Assert.Equal("Home", tile.Name);

            rename.NewName = "Photos";
            Assert.True(rename.Save());
            Assert.Equal("Photos", tile.Name);
            File.Delete(path);
        }

        [Fact]
        public void SyncOptions_ReachTheJobOnlyOnSave()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            MasterSyncJob job = new SyncManager(path).GetSyncJob("pc-1");
            var options = new SyncOptionsViewModel(job) { ConflictResolution = SyncConflictResolution.Rename };
            // Setting the property on the view model alone leaves the job at its default.
            Assert.Equal(SyncConflictResolution.ReplaceWithLocal, job.ConflictResolution);
            options.SaveChanges();
            Assert.Equal(SyncConflictResolution.Rename, job.ConflictResolution);
            // A new manager on the same file sees the saved choice.
            Assert.Equal(SyncConflictResolution.Rename, new SyncManager(path).GetSyncJob("pc-1").ConflictResolution);
            File.Delete(path);
        }
    }
}
