using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    public class IniFile
    {
        /// <summary>
        /// These declarations call the Win32 profile functions, which parse the "[section]
        /// key=value" format directly from the file on each call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern long WritePrivateProfileInt(string Section, string Key, 
            int Value, string FilePath);

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string Section, string Key, 
            string Value, string FilePath);

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileInt(string Section, string Key, 
            int Default, string FilePath);

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string Section, string Key, 
            string Default, StringBuilder retVal, int Size, string FilePath);

        /// <summary>
        /// Every read goes to this path; nothing is cached, so edits to the file show on the next
        /// read.
        /// </summary>
        private string iniFilename = string.Empty;

        /// <summary>
        /// Constructor, class is typically used with a config filename
        /// </summary>
        /// <param name="file">Full path to filename to use</param>
        public IniFile(string file)
        {
            iniFilename = file;
        }

        /// <summary>
        /// Uses the default settings file under the program data folder
        /// </summary>
        public IniFile()
        {
            // The PROGRAMDATA environment variable points at the shared program-data folder, so
            // every user of the machine reads the same settings file.
            string pd = System.Environment.GetEnvironmentVariable("PROGRAMDATA");
            iniFilename = Path.Combine(pd, @"Intel\Wireless\Settings\P2P.ini");
        }

        /// <summary>
        /// Reads a setting as an Int from the ini file
        /// The ini file app has section then key = value
        /// Section names are encased in square brackets []
        /// </summary>
        /// <param name="section">The name of the section containing the key</param>
        /// <param name="key">The name of the entry to get the value of</param>
        /// <param name="defaultValue">Default value if no value set</param>
        /// <returns>If section or key missing returns deafult, othwise current value</returns>
        public int Read(String section, String key, int defaultValue)
        {
            // Win32 reads the key into the given default when the section, key or file is missing,
            // so no exception is raised for an absent file.
            return GetPrivateProfileInt(section, key, defaultValue, iniFilename);
        }

        /// <summary>
        /// Reads a setting as a String from the ini file
        /// The ini file app has section then key = value
        /// Section names are encased in square brackets []
        /// </summary>
        /// <param name="section">The name of the section containing the key</param>
        /// <param name="key">The name of the entry to get the value of</param>
        /// <param name="defaultValue">Default value if no value set</param>
        /// <returns>If section or key missing returns deafult, othwise current value</returns>
        public string Read(String section, String key, string defaultValue)
        {
            // The returned text is cut to fit this 255-character buffer, so longer values come
            // back shortened.
            StringBuilder sb = new StringBuilder(255);
            GetPrivateProfileString(section, key, defaultValue, sb, sb.Capacity, iniFilename);
            return sb.ToString();
        }
    }
}
