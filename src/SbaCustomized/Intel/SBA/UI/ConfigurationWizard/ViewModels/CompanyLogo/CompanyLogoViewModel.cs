using System;
using Microsoft.Win32;

namespace Intel.SBA.UI.ConfigurationWizard.ViewModels.CompanyLogo
{
    public class CompanyLogoViewModel
    {
        /// <summary>
        /// The reseller's id, written into ResellerId.txt of a customized cab and later the name of
        /// the reseller's WMI namespace. It is made once and kept per user under
        /// HKCU\Software\Intel\SBA; createNew replaces it with a new one.
        /// </summary>
        public static string GetResellerId(bool createNew)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Intel\SBA"))
            {
                string resellerId = key.GetValue("ResellerId") as string;
                if (createNew || string.IsNullOrEmpty(resellerId))
                {
                    // A WMI namespace name takes only letters, digits and underscores.
                    resellerId = "Reseller_" + Guid.NewGuid().ToString("N");
                    key.SetValue("ResellerId", resellerId);
                }
                return resellerId;
            }
        }
    }
}
