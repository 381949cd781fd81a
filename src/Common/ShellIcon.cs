using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    /// <summary>
    /// This class is used to get a file icon from shell32 (Microsoft Shell Controls and Automation)
    /// </summary>
    public static class ShellIcon
    {
        /// <summary>
        /// CharSet.Auto must match the struct's CharSet so that the string buffers marshal with the
        /// same width.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);
        [DllImport("user32.dll", EntryPoint = "DestroyIcon", CharSet = CharSet.Auto)]
        private static extern IntPtr DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The field order and sizes must match the native SHFILEINFO. The 260 is MAX_PATH, and
        /// Marshal.SizeOf of this struct is passed as cbFileInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public Int32 iIcon;
            public UInt32 dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String szDispalyName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public String szTypeName;
        };

        [FlagsAttribute]
        private enum SHGFI : int
        {
            Icon = 0x000000100,          // get icon
            DisplayName = 0x000000200,              // get display name
            TypeName = 0x000000400,          // get type name
            Attributes = 0x000000800,       // get attributes
            IconLocation = 0x000001000,      // get icon location
            ExeType = 0x000002000,          // return exe type
            SysIconIndex = 0x000004000,          // get system icon index
            LinkOverlay = 0x000008000,          // put a link overlay on icon
            Selected = 0x000010000,   // show icon in selected state
            Attr_Specified = 0x000020000,    // get only specified attributes
            /// <summary>
            /// LargeIcon is 0, so it applies whenever SmallIcon is not set and cannot be tested as
            /// a flag.
            /// </summary>
            LargeIcon = 0x000000000,          // get large icon
            SmallIcon = 0x000000001,          // get small icon
            OpenIcon = 0x000000002,          // get open icon
            ShellIconSize = 0x000000004,          // get shell size icon
            PIDL = 0x000000008,          // pszPath is a pidl
            UseFileAttributes = 0x000000010,          // use passed dwFileAttribute
            AddOverlays = 0x000000020,          // apply the appropriate overlays
            OverlayIndex = 0x000000040,          // Get the index of the overlay
        }

        [FlagsAttribute]
        private enum FileAttributes : uint
        {
            Readonly = 0x00000001,
            Hidden = 0x00000002,
            System = 0x00000004,
            Directory = 0x00000010,
            Archive = 0x00000020,
            Device = 0x00000040,
            Normal = 0x00000080,
            Temporary = 0x00000100,
            SparseFile = 0x00000200,
            ReparsePoint = 0x00000400,
            Compressed = 0x00000800,
            Offline = 0x00001000,
            NotContentIndexed = 0x00002000,
            Encrypted = 0x00004000,
            Virtual = 0x00010000
        }

        /// <summary>
        /// Get an icon for the file name passed as argument
        /// </summary>
        /// <param name="fileName">The file name to get the icon from</param>
        /// <returns>The icon for the file name as BitmapSourse</returns>
        public static BitmapSource GetIcon(string fileName)
        {
            SHFILEINFO inf = new SHFILEINFO();

            // The return value is ignored. Success is detected only through a non-zero hIcon.
            SHGetFileInfo(fileName, 0, ref inf, (uint)Marshal.SizeOf(inf), (uint)(SHGFI.Icon | SHGFI.SmallIcon));

            BitmapSource source = null;
            if (inf.hIcon != IntPtr.Zero)
            {
                source = Imaging.CreateBitmapSourceFromHIcon(
                    inf.hIcon, System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
                // The caller owns the returned icon handle and must destroy it. It is not used
                // after the BitmapSource is built.
                DestroyIcon(inf.hIcon);
            }
            return source;
        }

        /// <summary>
        /// Get the default icon for a folder
        /// </summary>
        /// <param name="path">The path of the folder</param>
        /// <returns>The icon for the folder as BitmapSourse</returns>
        public static BitmapSource GetDefaultFolderIcon(string path)
        {
            SHFILEINFO inf = new SHFILEINFO();
            // With UseFileAttributes the shell does not touch the path on disk and uses the
            // Directory attribute passed here, so the path need not exist.
            SHGetFileInfo(path, (uint)FileAttributes.Directory, ref inf, (uint)Marshal.SizeOf(inf), (uint)(SHGFI.Icon | SHGFI.UseFileAttributes | SHGFI.SmallIcon));

            BitmapSource source = null;
            if (inf.hIcon != IntPtr.Zero)
            {
                source = Imaging.CreateBitmapSourceFromHIcon(
                    inf.hIcon, System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
                DestroyIcon(inf.hIcon);
            }
            return source;
        }


        /// <summary>
        /// Get the default icon for a file
        /// </summary>
        /// <param name="path">The path of the file</param>
        /// <returns>The icon for the file as BitmapSourse</returns>
        public static BitmapSource GetDefaultFileIcon(string path)
        {
            SHFILEINFO inf = new SHFILEINFO();
            // The Normal attribute with UseFileAttributes gives the icon for the name alone,
            // whether or not the file exists.
            SHGetFileInfo(path, (uint)FileAttributes.Normal, ref inf, (uint)Marshal.SizeOf(inf), (uint)(SHGFI.Icon | SHGFI.UseFileAttributes | SHGFI.SmallIcon));

            BitmapSource source = null;
            if (inf.hIcon != IntPtr.Zero)
            {
                source = Imaging.CreateBitmapSourceFromHIcon(
                    inf.hIcon, System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
                DestroyIcon(inf.hIcon);
            }
            return source;
        }
    }
}
