using System;
using System.IO;
using Intel.Wireless.ComputeContinuum.Dashboard.Properties;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Database
{
    /// <summary>
    /// The dashboard's own stored values, kept in the user's settings.
    /// </summary>
    public class DB
    {
        /// <summary>
        /// Gets or sets the folder received files go to; the user's Downloads folder until one is chosen.
        /// </summary>
        public string DownloadFolder
        {
            get
            {
                string folder = Settings.Default.DownloadFolder;
                return string.IsNullOrEmpty(folder)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads")
                    : folder;
            }
            set
            {
                Settings.Default.DownloadFolder = value;
                Settings.Default.Save();
            }
        }
    }
}
