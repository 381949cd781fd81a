using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    /// <summary>
    /// The rights the current user has on a folder, from the folder's access rules.
    /// </summary>
    public class UserFileAccessRights
    {
        private readonly string path;

        public UserFileAccessRights(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Gets whether the current user may create files in the folder: a rule of the user or of
        /// one of the user's groups allows it and none denies it. Where the system keeps no access
        /// rules, the folder's read-only attribute decides.
        /// </summary>
        public bool canWrite()
        {
            DirectoryInfo folder = new DirectoryInfo(path);
            if (System.Environment.OSVersion.Platform != System.PlatformID.Win32NT)
            {
                return (folder.Attributes & FileAttributes.ReadOnly) == 0;
            }
            WindowsIdentity user = WindowsIdentity.GetCurrent();
            var ids = user.Groups.Concat(new[] { user.User }).ToList();
            var rules = folder.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier))
                              .Cast<FileSystemAccessRule>()
                              .Where(r => ids.Contains(r.IdentityReference) && (r.FileSystemRights & FileSystemRights.CreateFiles) != 0)
                              .ToList();
            return rules.Any(r => r.AccessControlType == AccessControlType.Allow) &&
                   !rules.Any(r => r.AccessControlType == AccessControlType.Deny);
        }
    }
}
