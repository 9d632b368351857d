using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace galvotor.Library.Filesystem
{
    /// <summary>
    /// Evaluates directory ACL entries for write rights across all identities, not only those of
    /// the current user.
    /// </summary>
    public static class FileAndFolderPermisisons
    {
        /// <summary>
        /// Check if current process has write permission on the specified directory
        /// </summary>
        /// <param name="path">The path to the directory for which check write permissions</param>
        /// <returns>True if current process has write permission, false otherwise</returns>
        public static bool HasWritePermissionOnDir(string path)
        {
            var writeAllow = false;
            var writeDeny = false;

            // Inherited and explicit rules are both included, with identities as SIDs.
            var accessControlList = Directory.GetAccessControl(path);
            if (accessControlList == null)
            {
                // Cannot get security info for directory path!
                return false;
            }

            // Iterate through all security rules, allow and deny, and look for rules granting or denying write
            var accessRules = accessControlList.GetAccessRules(true, true, typeof(SecurityIdentifier));
            if (accessRules == null)
            {
                // Cannot get any security rules!
                return false;
            }

            foreach (FileSystemAccessRule rule in accessRules)
            {
                // A rule counts only if it carries all Write flags; a rule with a subset of them
                // is ignored.
                if ((FileSystemRights.Write & rule.FileSystemRights) != FileSystemRights.Write)
                    continue;

                if (rule.AccessControlType == AccessControlType.Allow)
                    writeAllow = true; // rule found with type = allow
                else if (rule.AccessControlType == AccessControlType.Deny)
                    writeDeny = true;  // rule with found type = deny
            }

            // Write permission is granted if any rule allows write
            // and no rule denies write
            return writeAllow && !writeDeny;
        }
    }
}
