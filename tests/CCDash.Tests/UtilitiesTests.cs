/*
 * Tests the shared utility checks. Download-folder status is checked for a real, empty, null,
 * absent and read-only folder built in the temp directory, and WPS PIN validation is checked
 * against four-digit and checksummed eight-digit inputs.
 */
using System.IO;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Xunit;

namespace CCDash.Tests
{
    public class UtilitiesTests
    {
        [Theory]
        [InlineData("folder", Utilities.FolderStatusEnum.Ok)]
        [InlineData("", Utilities.FolderStatusEnum.NotSpecified)]
        [InlineData(null, Utilities.FolderStatusEnum.NotSpecified)]
        [InlineData("missing", Utilities.FolderStatusEnum.DoesNotExist)]
        [InlineData("readonly", Utilities.FolderStatusEnum.NotWriteable)]
        public void IsDownloadFolderValid_GivesTheStatusOfTheFolder(string kind, Utilities.FolderStatusEnum expected)
        {
            // A random name under the temp path keeps runs apart, and when left uncreated it
            // serves as the "missing" case.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            if (kind == "folder" || kind == "readonly")
            {
                Directory.CreateDirectory(folder);
            }
            if (kind == "readonly")
            {
                new DirectoryInfo(folder).Attributes |= FileAttributes.ReadOnly;
            }

            // Null and empty kinds are passed through as they are, while every other kind passes
            // the temp path.
            Assert.Equal(expected, Utilities.IsDownloadFolderValid(string.IsNullOrEmpty(kind) ? kind : folder));
            if (Directory.Exists(folder))
            {
                // Resetting the attributes clears the read-only flag, which could otherwise make
                // the delete fail.
                new DirectoryInfo(folder).Attributes = FileAttributes.Directory;
                Directory.Delete(folder);
            }
        }

        [Theory]
        [InlineData("12345670", true)]
        [InlineData("1234", true)]
        [InlineData("12345678", false)]
        [InlineData("12a45670", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void IsValidWpsPin_TakesFourDigitsOrEightWithTheirChecksum(string pin, bool valid)
        {
            // "12345678" fails on its checksum digit and "12a45670" fails on a non-digit.
            Assert.Equal(valid, Utilities.IsValidWpsPin(pin));
        }
    }
}
