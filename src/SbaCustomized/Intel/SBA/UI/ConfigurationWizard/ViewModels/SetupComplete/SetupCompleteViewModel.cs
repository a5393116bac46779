using System;
using System.IO;
using System.Management;
using Intel.SBA.Common;
using IWshRuntimeLibrary;

namespace Intel.SBA.UI.ConfigurationWizard.ViewModels.SetupComplete
{
    public class SetupCompleteViewModel
    {
        /// <summary>
        /// Start menu and desktop shortcuts to the client. An existing shortcut is rewritten only
        /// when overwrite is set.
        /// </summary>
        public static void CreateShortcuts(bool overwrite)
        {
            string target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Intel\Intel(R) Small Business Advantage\UI\IntelSmallBusinessAdvantage.exe");
            foreach (Environment.SpecialFolder folder in new[] { Environment.SpecialFolder.CommonPrograms, Environment.SpecialFolder.CommonDesktopDirectory })
            {
                string link = Path.Combine(Environment.GetFolderPath(folder), "Intel(R) Small Business Advantage.lnk");
                if (System.IO.File.Exists(link) && !overwrite)
                {
                    continue;
                }
                IWshShortcut shortcut = (IWshShortcut)new WshShellClass().CreateShortcut(link);
                shortcut.TargetPath = target;
                shortcut.Save();
            }
        }

        /// <summary>
        /// Adds the namespace named by the reseller id under WmiRoot.WmiNamespace. An existing one
        /// is kept unless replaceExisting, which deletes it (and its classes) first.
        /// </summary>
        public static void CreateResellerWmiNamespace(string resellerId, bool replaceExisting)
        {
            ManagementClass namespaces = new ManagementClass(WmiRoot.WmiNamespace, "__Namespace", null);
            if (replaceExisting)
            {
                foreach (ManagementObject existing in namespaces.GetInstances())
                {
                    if (string.Equals((string)existing["Name"], resellerId, StringComparison.OrdinalIgnoreCase))
                    {
                        existing.Delete();
                    }
                }
            }
            ManagementObject resellerNamespace = namespaces.CreateInstance();
            resellerNamespace["Name"] = resellerId;
            resellerNamespace.Put();
        }
    }
}
