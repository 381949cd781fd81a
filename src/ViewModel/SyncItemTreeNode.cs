/*
 * Builds a tree of sync job details for display. A node built from a SyncJobDetail copies its
 * local and remote paths and reports its operation, while a node without a detail acts as a folder
 * grouping with operation None. Children are linked only through the Parent setter, Indent is
 * derived from the depth, and the local and remote icons are looked up from the shell on first use
 * and cached.
 */
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using Intel.FileSync;
namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class SyncItemTreeNode
    {
        public SyncJobDetail Detail { get; private set; }

        /// <summary>
        /// Counts ancestors and uses 8 units each: a root gives 0, a node whose parent is a root
        /// gives 8, and a grandchild gives 16.
        /// </summary>
        public int Indent
        {
            get
            {
                int indent = 0;
                var node = Parent;
                while (node != null)
                {
                    node = node.parent;
                    ++indent;
                }
                return indent * 8;
            }
        }

        public SyncItemTreeNode Parent
        {
            get
            {
                return parent;
            }
            set
            {
                // Each assignment appends this node to the new parent's children; setting null
                // only clears the link.
                parent = value;
                if (parent != null)
                {
                    parent.children.Add(this);
                }
            }
        }

        private List<SyncItemTreeNode> children;
        private SyncItemTreeNode parent;

        public SyncOperation Operation
        {
            get
            {
                if (Detail != null)
                {
                    return Detail.Operation;
                }
                else
                {
                    return SyncOperation.None;
                }
            }
        }

        public bool IsSyncItem
        {
            get
            {
                return Detail != null;
            }
        }

        public bool IsFolder
        {
            get
            {
                return Detail == null || Detail.IsFolder;
            }
        }

        private BitmapSource localIcon;
        private BitmapSource remoteIcon;

        public IEnumerable<SyncItemTreeNode> Children
        {
            get
            {
                return children;
            }
        }

        public string LocalPath { get; set; }
        public string RemotePath { get; set; }

        public string LocalName
        {
            get
            {
                return Path.GetFileName(LocalPath);
            }
        }

        public string RemoteName
        {
            get
            {
                return Path.GetFileName(RemotePath);
            }
        }

        public BitmapSource LocalIcon
        {
            get
            {
                // After the first non-null result the cached icon is reused, so the shell lookup
                // is not repeated.
                if (localIcon == null)
                {
                    localIcon = GetIcon(f => f.LocalPath);
                }
                return localIcon;
            }
        }

        public BitmapSource RemoteIcon
        {
            get
            {
                if (remoteIcon == null)
                {
                    remoteIcon = GetIcon(f => f.RemotePath);
                }
                return remoteIcon;
            }
        }

        public BitmapSource GetIcon(Func<SyncJobDetail, string> selector)
        {
            BitmapSource icon = null;
            // Without a detail or a path on the chosen side, the default folder icon for a fixed
            // path is used; otherwise the icon follows IsFolder and the selected path.
            if (Detail == null || selector(Detail) == null)
            {
                icon = ShellIcon.GetDefaultFolderIcon(@"C:\temp");
            }
            else
            {
                if (IsFolder)
                {
                    icon = ShellIcon.GetDefaultFolderIcon(selector(Detail));
                }
                else
                {

                    icon = ShellIcon.GetDefaultFileIcon(selector(Detail));
                }
            }
            return icon;
        }

        public SyncItemTreeNode(SyncJobDetail detail)
            : this()
        {
            Detail = detail;
            LocalPath = detail.LocalPath;
            RemotePath = detail.RemotePath;
        }

        public SyncItemTreeNode()
        {
            children = new List<SyncItemTreeNode>();
        }
    }
}
