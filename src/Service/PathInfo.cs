using System;
using System.IO;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service
{
    /// <summary>
    /// This class conveniently contains:
    ///     the root path            ;               ie C:\xyz1
    ///     the rooted name          ;               ie xyz1
    ///     the sub directory path   ;               ie Data\file1.txt
    ///     the filename             ;               ie file1.txt
    ///     the full path            ;               ie C:\xyz1\Data\file1.txt
    /// </summary>
    public class PathInfo
    {
        FileSystemInfo fsi;
        string rootPath = String.Empty;
        string baseDirName = String.Empty;
        string subDirPath = String.Empty;
        string fileName = String.Empty;


        /// <summary>
        /// Constructs an instance of a PathInfo object.
        /// This constructor allows you specify a base directory along with a full path.  the full path must include
        /// the base directory.  This constructor will fill in all the internal fields based upon whether the 'fullPath'
        /// exists on the local machine.  If the full path is not inside basedir, the path fields stay empty.
        /// </summary>
        /// <param name="baseDir">a base directory to compare against the fullPath</param>
        /// <param name="fullPath">the full path to a file or directory that literally exists on the local machine</param>
        public PathInfo(string baseDir, string fullPath)
        {
            Init(baseDir, fullPath);
        }

        /// <summary>
        /// Constructs an instance of a PathInfo object.
        /// </summary>
        /// <param name="fullPath">any full path to a file or directory on the local machine</param>
        public PathInfo(string fullPath)
        {
            Init(String.Empty, fullPath);
        }


        /// <summary>
        /// Indicates whether the path represents a directory or not, based on the
        /// attributes of the file system entry.
        /// </summary>
        public bool IsDirectory
        {
            get
            {
                // A missing path reads as all attributes set, so it counts only when it exists.
                return this.fsi.Exists && ((this.fsi.Attributes & FileAttributes.Directory) == FileAttributes.Directory);
            }
        }

        /// <summary>
        /// Full path to the item pointed to by this PathInfo instance.
        /// </summary>
        public string FullPath
        {
            get
            {
                // This is the four-part Path.Combine, where empty parts are skipped. A path
                // outside baseDir therefore yields an empty FullPath.
                return Path.Combine(this.rootPath, this.baseDirName, this.subDirPath, this.fileName);
            }
        }

        /// <summary>
        /// Path relative to given root directory between the root directory and the resource filename.
        /// </summary>
        public String RelativePath
        {
            get
            {
                return this.subDirPath;
            }
        }

        /// <summary>
        /// Just the filename part of this FileSystemItem
        /// </summary>
        public String Filename
        {
            get
            {
                return this.fileName;
            }
        }

        /// <summary>
        /// Just the base filename part of the full path, not including the subdir or rest of file path.
        /// </summary>
        public string BaseDirectory
        {
            get
            {
                return this.baseDirName;
            }
        }

        public FileSystemInfo Info
        {
            get
            {
                return fsi;
            }
        }


        /// <summary>
        /// Example: baseDir "C:\xyz1", fullPath "C:\xyz1\Data\file1.txt" gives rootPath "C:\",
        /// baseDirName "xyz1", subDirPath "Data" and fileName "file1.txt".
        /// </summary>
        private void Init(string baseDir, string fullPath)
        {
            bool folder = false;
            // Anything that is not an existing directory, including a missing path, is treated as
            // a file.
            if (Directory.Exists(fullPath))
            {
                this.fsi = new DirectoryInfo(fullPath);
                folder = true;
            }
            else
            {
                this.fsi = new FileInfo(fullPath);
            }

            if (baseDir != String.Empty)
            {
                // A trailing separator is dropped, so "C:\xyz1\" splits as "C:\xyz1"; a root such
                // as "C:\" keeps its own.
                bool isRoot = Path.GetPathRoot(baseDir).Length == baseDir.Length;
                if (!isRoot)
                {
                    baseDir = baseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                }
                // Inside means baseDir itself or a separator right after it, so a sibling such as
                // "C:\xyz10" is outside.
                if (fullPath.StartsWith(baseDir) && (isRoot || fullPath.Length == baseDir.Length ||
                    fullPath[baseDir.Length] == Path.DirectorySeparatorChar || fullPath[baseDir.Length] == Path.AltDirectorySeparatorChar))
                {
                    // Skips the separator after baseDir: 7 + 1 = 8 leaves "Data\file1.txt". When
                    // fullPath equals baseDir nothing follows, so wherePath is empty. A root already
                    // ends with its separator.
                    int startIndex = fullPath.Length > baseDir.Length && !isRoot ? baseDir.Length + 1 : baseDir.Length;
                    string wherePath = fullPath.Substring(startIndex);
                    // A root has no parent, so it stands as its own root path.
                    this.rootPath = Path.GetDirectoryName(baseDir) ?? baseDir;
                    this.baseDirName = Path.GetFileName(baseDir);
                    if (wherePath != String.Empty)
                    {
                        this.subDirPath = Path.GetDirectoryName(wherePath);
                        this.fileName = Path.GetFileName(wherePath);
                    }
                }
                else
                {
                    // Outside baseDir, fsi is set but every path field stays empty.
                    return;
                }
            }
            else
            {
                this.rootPath = Path.GetDirectoryName(fullPath) ?? fullPath;
                this.fileName = Path.GetFileName(fullPath);
            }

            // For a directory the last segment moves into subDirPath, so Filename is empty while
            // FullPath still joins to the same path. Example: "C:\a\b" without baseDir gives
            // rootPath "C:\a" and subDirPath "b".
            if (folder && this.fileName != String.Empty)
            {
                this.subDirPath = Path.Combine(this.subDirPath, this.fileName);
                this.fileName = String.Empty;
            }
        }
    }
}
