using Microsoft.Win32;

namespace SbaCustomized
{
    /// <summary>
    /// The paths and certificate chosen in CabCreator, kept per user under
    /// HKCU\Software\Intel\SbaCustomized so they outlive the program and its folder. A value is
    /// stored as soon as it is set. With nothing stored, the getters give the designer's values
    /// and no certificate (-1).
    /// </summary>
    internal class PersistedSettingsData
    {
        private const string KeyName = @"Software\Intel\SbaCustomized";

        public string SbaInstallationFiles
        {
            get { return (string)Read("SbaInstallationFiles", ""); }
            set { Write("SbaInstallationFiles", value); }
        }

        public string Certificates
        {
            get { return (string)Read("Certificates", ""); }
            set { Write("Certificates", value); }
        }

        public string SDK
        {
            get { return (string)Read("SDK", "C:\\Program Files\\Microsoft SDKs\\Windows\\v7.1\\Bin"); }
            set { Write("SDK", value); }
        }

        public string CustomizedFiles
        {
            get { return (string)Read("CustomizedFiles", "C:\\ProgramData\\Intel\\Intel(R) Small Business Advantage"); }
            set { Write("CustomizedFiles", value); }
        }

        public string DestinationCab
        {
            get { return (string)Read("DestinationCab", ""); }
            set { Write("DestinationCab", value); }
        }

        public int SelectedCert
        {
            get { return (int)Read("SelectedCert", -1); }
            set { Write("SelectedCert", value); }
        }

        private static object Read(string name, object defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
            {
                return key == null ? defaultValue : key.GetValue(name, defaultValue);
            }
        }

        private static void Write(string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
            {
                key.SetValue(name, value);
            }
        }
    }
}
