/*
 * Wraps one BriefcaseItem for the negotiation dialog, pairing its remote path with a local path
 * the user picks. A remote path that is null or ends in a backslash counts as a folder, and that
 * choice shapes the display name, the icons and how LocalPath is built. Setting LocalPath writes
 * to the item, clears the cached local icon and raises change notices so the display text and icon
 * refresh.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using Intel.FileSync;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class SyncBriefcaseItemNegotiateViewModel : ViewModelBase
    {
        private BriefcaseItem item;
        private BitmapSource remoteIcon;
        private BitmapSource localIcon;
        #region Public Members

        public SyncBriefcaseItemNegotiateViewModel(BriefcaseItem item)
        {
            this.item = item;
        }

        public BitmapSource RemoteIcon
        {
            get
            {
                // Built once and cached; when there is no remote path, the folder icon of a fixed
                // path is used.
                if (remoteIcon == null)
                {
                    if (this.RemotePath == null)
                    {
                        remoteIcon = ShellIcon.GetDefaultFolderIcon(@"C:\temp");
                    }
                    else 
                    {
                        if (IsFolder)
                            remoteIcon = ShellIcon.GetDefaultFolderIcon(RemotePath);
                        else
                            remoteIcon = ShellIcon.GetDefaultFileIcon(RemotePath);
                    }
                }
                return remoteIcon;
            }
        }

        public BitmapSource LocalIcon
        {
            get
            {
                if (localIcon == null)
                {
                    if (this.LocalPath == null)
                    {
                        // Returns null without caching, so once LocalPath is set the next read
                        // builds the icon.
                        return null;
                    }
                    else
                    {
                        if (IsFolder)
                            localIcon = ShellIcon.GetDefaultFolderIcon(LocalPath);
                        else
                            localIcon = ShellIcon.GetDefaultFileIcon(LocalPath);
                    }
                }
                return localIcon;
            }
        }

        public string RemotePath
        {
            get
            {
                return item.RemotePath;
            }
        }

        public string RemoteName
        {
            // For a folder such as D:\docs\, DirectoryInfo gives docs where Path.GetFileName would
            // give an empty string. For D:\docs\a.txt the name is a.txt.
            get
            {
                // A null remote path counts as a folder but has no name.
                return IsFolder && this.item.RemotePath != null ?
                    new DirectoryInfo(this.item.RemotePath).Name :
                    Path.GetFileName(this.item.RemotePath);
            }
        }

        private bool IsFolder
        {
            get
            {
                return this.RemotePath == null || this.RemotePath.EndsWith(@"\");
            }
        }

        public string LocalPathDisplay
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.LocalPath))
                    return LocalPath;
                else
                    return "Not Set";
            }
        }
        public string LocalPath
        {
            get
            {
                return item.LocalPath;
            }
            set
            {
                // The new value is taken as a folder. Folder items store it with a trailing
                // backslash, and file items get the remote file name appended. For example,
                // picking E:\work gives E:\work\ for remote D:\docs\ and E:\work\a.txt for remote
                // D:\docs\a.txt.
                var folder = value + @"\";
                if (this.IsFolder)
                {
                    item.LocalPath = folder;
                }
                else
                {
                    item.LocalPath = Path.Combine(folder, Path.GetFileName(RemotePath));
                }
                UpdateUI();
            }
        }

        #endregion

        private void UpdateUI()
        {
            // Clearing the cache makes the next LocalIcon read rebuild the icon from the new path.
            this.localIcon = null;
            this.OnPropertyChanged("WindowsPath");
            this.OnPropertyChanged("LocalPathDisplay");
            this.OnPropertyChanged("LocalIcon");
        }

        public bool Exists
        {
            get
            {
                return Directory.Exists(LocalPath) || File.Exists(LocalPath);
            }
        }
    }
}
