/*
 * Checks how PathInfo splits a path below a base folder. BaseDirectory is the base's last name,
 * RelativePath is the containing folder below the base (or the folder itself for a directory),
 * Filename is empty for a directory, and FullPath rebuilds the original path. A path outside the
 * base, including one that merely starts with the same characters, gives empty strings. A trailing
 * separator on the base and a drive root as the base are both handled. With only a path,
 * RelativePath is that path's last name. A path that does not exist is not a directory.
 */
using System.IO;
using Intel.Wireless.ComputeContinuum.Dashboard.Service;
using Xunit;

namespace CCDash.Tests
{
    public class PathInfoTests
    {
        [Fact]
        public void SplitsFileAndFolderUnderTheBaseFolder_AndLeavesAPathOutsideItEmpty()
        {
            string baseDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string folder = Path.Combine(baseDir, "Data", "Sub");
            string file = Path.Combine(baseDir, "Data", "file1.txt");
            Directory.CreateDirectory(folder);
            File.WriteAllText(file, "x");

            var fileInfo = new PathInfo(baseDir, file);
            Assert.Equal(Path.GetFileName(baseDir), fileInfo.BaseDirectory);
            Assert.Equal("Data", fileInfo.RelativePath);
            Assert.Equal("file1.txt", fileInfo.Filename);
            Assert.Equal(file, fileInfo.FullPath);
            Assert.False(fileInfo.IsDirectory);

            var folderInfo = new PathInfo(baseDir, folder);
            Assert.Equal(Path.Combine("Data", "Sub"), folderInfo.RelativePath);
            Assert.Equal("", folderInfo.Filename);
            Assert.Equal(folder, folderInfo.FullPath);
            Assert.True(folderInfo.IsDirectory);

            var baseInfo = new PathInfo(baseDir, baseDir);
            Assert.Equal("", baseInfo.RelativePath);
            Assert.Equal(baseDir, baseInfo.FullPath);

            var noBase = new PathInfo(folder);
            Assert.Equal("Sub", noBase.RelativePath);
            Assert.Equal(folder, noBase.FullPath);

            var outside = new PathInfo(baseDir, Path.Combine(Path.GetTempPath(), "elsewhere", "a.txt"));
            Assert.Equal("", outside.FullPath);
            Assert.Equal("", outside.RelativePath);
            Assert.Equal("", outside.Filename);
            // baseDir followed by "x" shares its leading characters but is a different folder, so
            // it counts as outside.
            Assert.Equal("", new PathInfo(baseDir, baseDir + "x" + Path.DirectorySeparatorChar + "a.txt").FullPath);

            var trailing = new PathInfo(baseDir + Path.DirectorySeparatorChar, file);
            Assert.Equal(Path.GetFileName(baseDir), trailing.BaseDirectory);
            Assert.Equal("Data", trailing.RelativePath);
            Assert.Equal(file, trailing.FullPath);

            string root = Path.GetPathRoot(baseDir);
            Assert.Equal(file, new PathInfo(root, file).FullPath);
            // A drive root given on its own comes back unchanged as FullPath.
            Assert.Equal(root, new PathInfo(root).FullPath);
            Assert.False(new PathInfo(Path.Combine(baseDir, "missing.txt")).IsDirectory);
            Directory.Delete(baseDir, true);
        }
    }
}
