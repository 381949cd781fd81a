/*
 * Writes a two-section INI file and checks that IniFile.Read returns typed values from the named
 * section, accepts spaces around the equals sign and keeps the space inside a value. It also
 * checks that Read falls back to the caller's default for a missing key, a missing section, a key
 * that exists only in another section, and a file that does not exist.
 */
using System.IO;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Xunit;

namespace CCDash.Tests
{
    public class IniFileTests
    {
        [Fact]
        public void ReadsValuesThroughTheKernel32Shim_AndFallsBackToTheDefault()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "[Debug]\nTCF = 1\nName=Dash board\n[Other]\nX=2\n");
            var ini = new IniFile(path);

            Assert.Equal(1, ini.Read("Debug", "TCF", 0));
            Assert.Equal("Dash board", ini.Read("Debug", "Name", "none"));
            Assert.Equal(7, ini.Read("Debug", "Missing", 7));
            Assert.Equal(7, ini.Read("Absent", "TCF", 7));
            Assert.Equal("none", ini.Read("Other", "Name", "none"));
            // With no file at that path, Read still returns the default instead of failing.
            Assert.Equal(5, new IniFile(path + ".missing").Read("Debug", "TCF", 5));
            File.Delete(path);
        }
    }
}
