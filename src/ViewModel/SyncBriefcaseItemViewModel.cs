/*
 * Describes one briefcase path for display, with a shell icon loaded on first use. Its existence
 * check respects whether the path was given as a folder or as a file.
 */
using System.IO;
using System.Windows.Media.Imaging;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class SyncBriefcaseItemViewModel : ViewModelBase
    {
        private string path;
        private bool isFolder;
        private BitmapSource icon;

        public SyncBriefcaseItemViewModel(string path, bool isFolder)
        {
            this.path = path;
            this.isFolder = isFolder;
        }

        public string Path
        {
            get
            {
                return path;
            }
        }

        public BitmapSource Icon
        {
            get
            {
                // Loaded on the first read and kept afterwards.
                return icon ?? (icon = ShellIcon.GetIcon(this.path));
            }
        }

        public bool IsFolder
        {
            get
            {
                return isFolder;
            }
        }

        public bool Exists
        {
            get
            {
                // Checks only the declared kind, so a folder entry whose path now names a file
                // reports false.
                return (isFolder && Directory.Exists(path)) ||
                    (!isFolder && File.Exists(path));
            }
        }
    }
}
