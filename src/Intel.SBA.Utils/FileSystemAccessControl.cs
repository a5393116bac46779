using ProcessPrivileges;
using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Intel.SBA.Utils
{
    /// <summary>
    /// Set folder access rights
    /// </summary>
    public class FileSystemAccessControl
    {
        /// <summary>
        /// Cached World SID shared by the Clear methods; the Set methods build their own copy.
        /// </summary>
        private static readonly SecurityIdentifier _worldSecurityIdentifier
            = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
        /// <summary>
        /// Creates the given directory if it doesn't exist, otherwise takes its ownership.
        /// The directory gets DirectorySecurity applied that lets the "World" identity read (and optionally write)
        /// and the current user read, write, and change permissions in the given directory.
        /// </summary>
        /// <param name="foldername">Name of the directory to create.</param>
        public static void CreateDirectoryAndSetACL(string foldername, bool allowAllToWrite)
        {
            // A null name returns silently without creating anything.
            if (foldername == null) { return; }
            DirectoryInfo directoryInfo = new DirectoryInfo(foldername);
            CreateDirectoryAndSetACL(directoryInfo, allowAllToWrite);
        }


        /// <summary>
        /// Creates the given directory if it doesn't exist, otherwise takes its ownership.
        /// The directory gets DirectorySecurity applied that lets the "World" identity read (and optionally write)
        /// and the current user read, write, and change permissions in the given directory.
        /// </summary>
        /// <param name="directoryInfo">The directory to create.</param>
        public static void CreateDirectoryAndSetACL(DirectoryInfo directoryInfo, bool allowAllToWrite)
        {
            // An existing directory is taken over first so that the later SetAccessControl can
            // succeed; ownership failures are swallowed and the ACL write is still attempted.
            if (directoryInfo.Exists)
            {
                TakeDirectoryOwnership(directoryInfo);
            }
            else
            {
                directoryInfo.Create();
            }

            // Now set the security so that the whole world can access the directory.
            DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();
            // Cleaning drops both inherited and explicit rules, so the directory ends up with only
            // the rules added below.
            CleanAccessControlRules(directorySecurity);

            SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            SecurityIdentifier userSid = WindowsIdentity.GetCurrent().User;
            // 634 - as scheduled task on Win7 and RO run as NT AUTHORITY\SYSTEM we are elevating rights for everyone
            directorySecurity.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.Read, AccessControlType.Allow));
            // World write is optional; the current user always gets Read, Write and
            // ChangePermissions.
            if (allowAllToWrite)
            {
                directorySecurity.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.Write, AccessControlType.Allow));
            }
            directorySecurity.AddAccessRule(new FileSystemAccessRule(userSid, FileSystemRights.Read, AccessControlType.Allow));
            directorySecurity.AddAccessRule(new FileSystemAccessRule(userSid, FileSystemRights.Write, AccessControlType.Allow));
            directorySecurity.AddAccessRule(new FileSystemAccessRule(userSid, FileSystemRights.ChangePermissions, AccessControlType.Allow));
            // The rules above exist only in memory until this call writes them.
            directoryInfo.SetAccessControl(directorySecurity);
        }

        /// <summary>
        /// Grants the world permission and sets the ACL of the given file
        /// </summary>
        /// <param name="fileName">Name of the file on which to grant world permissions.</param>
        public static void SetFileACL(string fileName, bool allowOwnerToWrite, bool allowAllToRead)
        {
            if (fileName == null) { return; }
            FileInfo fileInfo = new FileInfo(fileName);
            SetFileACL(fileInfo, allowOwnerToWrite, allowAllToRead);
        }


        /// <summary>
        /// Grants the world permission and sets the ACL of the given file
        /// </summary>
        /// <param name="fileInfo">The file on which to grant world permissions.</param>
        public static void SetFileACL(FileInfo fileInfo, bool allowOwnerToWrite, bool allowAllToRead)
        {
            // Same clean-then-add scheme as for directories: only the rules added here remain on
            // the file.
            FileSecurity fileSecurity = fileInfo.GetAccessControl();
            CleanAccessControlRules(fileSecurity);

            SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            SecurityIdentifier userSid = WindowsIdentity.GetCurrent().User;
            if (allowAllToRead)
            {
                fileSecurity.AddAccessRule(new FileSystemAccessRule(sid,
                                                                    FileSystemRights.Read,
                                                                    AccessControlType.Allow));
            }
            if (allowOwnerToWrite)
            {
                fileSecurity.AddAccessRule(new FileSystemAccessRule(userSid,
                                                            FileSystemRights.Write,
                                                            AccessControlType.Allow));
            }
            // The current user always keeps Read and ChangePermissions, so write access can be
            // granted again later even when allowOwnerToWrite is false.
            fileSecurity.AddAccessRule(new FileSystemAccessRule(userSid,
                                                                FileSystemRights.Read,
                                                                AccessControlType.Allow));
            fileSecurity.AddAccessRule(new FileSystemAccessRule(userSid,
                                                                FileSystemRights.ChangePermissions,
                                                                AccessControlType.Allow));
            fileInfo.SetAccessControl(fileSecurity);
        }

        /// <summary>
        /// Create the sba servicemanager's root data directory (usually c:\programdata\sba\ServiceManager) and
        /// its language subdirectories, and set the appropriate access controls on them and their files.
        /// </summary>
        /// <param name="foldername"></param>
        public static void CreateServiceRootDataFolder(string foldername)
        {
            // The privilege stays enabled for the whole tree so that existing folders can be taken
            // over.
            using(var privilegeChanger = new PrivilegeEnabler(Process.GetCurrentProcess(), Privilege.TakeOwnership))//take privlege that is needed to change owner
            {
                if (foldername == null)
                {
                    return;
                }

                CreateServiceDataSubFolder(foldername);
                // Each supported language gets its own subfolder with the same ACL treatment as
                // the root.
                foreach (var lang in LocalizationHelper.SupportedLanguages)
                {
                    CreateServiceDataSubFolder(Path.Combine(foldername, lang));
                }
            }
        }

        private static void CreateServiceDataSubFolder(string foldername)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(foldername);
            CreateDirectoryAndSetACL(directoryInfo, false);
            // Only top-level files are touched. XML files become world-readable and not writable;
            // BIN files are readable and writable by the current user only.
            var xmlFiles = directoryInfo.GetFiles("*.xml");
            foreach (var fileInfo in xmlFiles)
            {
                SetFileACL(fileInfo, false, true);
            }
            var binFiles = directoryInfo.GetFiles("*.bin");
            foreach (var fileInfo in binFiles)
            {
                SetFileACL(fileInfo, true, false);
            }
        }


        /// <summary>
        /// Grants everyone full control on the folder and all of its contained subdirectories and files.
        /// </summary>
        /// <remarks>Owner of the folders will be updated to current - which may lead to changing rights of folder structure.</remarks>
        /// <param name="folderName">Name of the folder on which to grant full control.</param>
        public static void ClearFolderAcls(string folderName)
        {
            if (folderName == null) { return; }
            DirectoryInfo directoryInfo = new DirectoryInfo(folderName);
            ClearFolderAcls(directoryInfo);
        }

        /// <summary>
        /// Grants everyone full control on the folder and all of its contained subdirectories and files.
        /// </summary>
        /// <remarks>Owner of the folders will be updated to current - which may lead to changing rights of folder structure.</remarks>
        /// <param name="directoryInfo">The folder on which to grant full control.</param>
        private static void ClearFolderAcls(DirectoryInfo directoryInfo)
        {
            if (directoryInfo == null || !directoryInfo.Exists)
            {
                return;
            }

            // Unlike CreateDirectoryAndSetACL, existing rules are kept and World FullControl is
            // added on top. The walk covers the directory first, then its subdirectories
            // depth-first, then its files.
            TakeDirectoryOwnership(directoryInfo);

            DirectorySecurity ds = directoryInfo.GetAccessControl();
            ds.AddAccessRule(new FileSystemAccessRule(_worldSecurityIdentifier , FileSystemRights.FullControl, AccessControlType.Allow));
            directoryInfo.SetAccessControl(ds);

            var subdirs = directoryInfo.GetDirectories();
            foreach (var subDir in subdirs)
            {
                ClearFolderAcls(subDir);
            }
            var directoryFiles = directoryInfo.GetFiles("*.*");
            foreach (var file in directoryFiles)
            {
                ClearFileAcls(file);
            }
        }

        /// <summary>
        /// Any failure is ignored and the previous owner stays.
        /// </summary>
        private static void TakeDirectoryOwnership(DirectoryInfo directoryInfo)
        {
            try
            {
                using (var privilegeChanger = new PrivilegeEnabler(Process.GetCurrentProcess(), Privilege.TakeOwnership))
                {
                    //take ownership
                    var dSecurity = directoryInfo.GetAccessControl();
                    dSecurity.SetOwner(WindowsIdentity.GetCurrent().User);
                    Directory.SetAccessControl(directoryInfo.FullName, dSecurity);
                }
            }
            catch (Exception)
            {
            }
        }

        //clear file ACLS so that it isn't secure
        public static void ClearFileAcls(string filename)
        {
            // A null name throws from the FileInfo constructor; there is no null guard here.
            ClearFileAcls(new FileInfo(filename));
        }

        //clear file ACLS so that it isn't secure
        private static void ClearFileAcls(FileInfo file)
        {
            FileSecurity fSecurity = file.GetAccessControl();
            fSecurity.AddAccessRule(new FileSystemAccessRule(_worldSecurityIdentifier, FileSystemRights.FullControl, AccessControlType.Allow));
            // Only the write is guarded; a failure to read the ACL still propagates. Write errors
            // are printed to the console and otherwise ignored.
            try
            {
                file.SetAccessControl(fSecurity);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        private static void CleanAccessControlRules(FileSystemSecurity fileSystemSecurity)
        {
            // The rules are captured before protection is applied, so inherited rules are included
            // and their identities get removed too.
            AuthorizationRuleCollection acl = fileSystemSecurity.GetAccessRules(true, true, typeof(NTAccount));

            //remove all access rules containing any referenced accounts
            fileSystemSecurity.SetAccessRuleProtection(true, false);


            foreach (object rule in acl)
            {
                // RemoveAccessRuleAll strips every rule of that identity and access type, not just
                // this exact entry.
                if (rule is FileSystemAccessRule fileSystemRule)
                    fileSystemSecurity.RemoveAccessRuleAll(fileSystemRule);
            }
        }
    }
}
