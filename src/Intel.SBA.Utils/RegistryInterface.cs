/*
 * Reads registry values in two ways. QueryKey does a one-shot lookup of a single value by full
 * path and reports only success or failure. An instance holds one open key between Open and Close
 * and returns a numeric Windows error code from each read. Open closes any key already held before
 * opening the next, and the reads report file-not-found while no key is open. Both ways pick the
 * 32-bit or the 64-bit registry view from the wow6432 flag.
 */
using System;
using Microsoft.Win32;

namespace Intel.SBA.Utils
{
    /// <summary>
    /// Reads registry values through Microsoft.Win32.Registry. The instance methods return 0 on
    /// success and a Windows error code otherwise.
    /// </summary>
    public class RegistryInterface
    {
        public const RegistryHive HkeyLocalMachine = RegistryHive.LocalMachine;
        public const RegistryHive HkeyCurrentUser = RegistryHive.CurrentUser;
        public const string HLocalMachinePrefix = @"HKEY_LOCAL_MACHINE\";

        private const long ErrorSuccess = 0;
        private const long ErrorFileNotFound = 2;
        private const long ErrorAccessDenied = 5;
        private const long ErrorInvalidData = 13;

        private RegistryKey _key;

        /// <summary>
        /// Tells whether the value named by the last part of registryKey exists under the hive
        /// (in its 32-bit view with wow6432, below rootPath when given) and, with compareValue,
        /// equals registryValue; registryValue then holds the value read.
        /// </summary>
        public static bool QueryKey(RegistryHive hive, bool wow6432, string rootPath, bool compareValue,
            ref string registryKey, ref string registryValue)
        {
            // Example: rootPath SOFTWARE\Foo and registryKey App\Version give
            // SOFTWARE\Foo\App\Version, and the split at the last backslash opens SOFTWARE\Foo\App
            // and reads its value named Version.
            string path = string.IsNullOrEmpty(rootPath) ? registryKey : rootPath + @"\" + registryKey;
            int split = path.LastIndexOf('\\');
            // With no backslash, or with one only at the start, there is no subkey to open, so the
            // query fails.
            if (split <= 0)
                return false;
            try
            {
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, wow6432 ? RegistryView.Registry32 : RegistryView.Registry64))
                using (RegistryKey key = baseKey.OpenSubKey(path.Substring(0, split)))
                {
                    object value = key == null ? null : key.GetValue(path.Substring(split + 1));
                    if (value == null)
                        return false;
                    // The comparison is made on the string form of the value and ignores case, so
                    // a DWORD 1 matches "1".
                    if (compareValue && !string.Equals(Convert.ToString(value), registryValue, StringComparison.OrdinalIgnoreCase))
                        return false;
                    // registryValue is changed only on success, so on any failure the caller's
                    // input stays as it was.
                    registryValue = Convert.ToString(value);
                    return true;
                }
            }
            catch (Exception)
            {
                // Any exception, such as one from missing access rights, is folded into false.
                return false;
            }
        }

        public long Open(RegistryHive hive, string keyPath, bool create, bool writable, bool wow6432)
        {
            Close();
            try
            {
                RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, wow6432 ? RegistryView.Registry32 : RegistryView.Registry64);
                // With create, the key opens writable whatever writable says. Without it, a
                // missing key yields null and so error 2.
                _key = create ? baseKey.CreateSubKey(keyPath) : baseKey.OpenSubKey(keyPath, writable);
                return _key == null ? ErrorFileNotFound : ErrorSuccess;
            }
            catch (UnauthorizedAccessException)
            {
                return ErrorAccessDenied;
            }
            catch (System.Security.SecurityException)
            {
                return ErrorAccessDenied;
            }
        }

        public long ReadInt(string valueName, out int value)
        {
            value = 0;
            object data = _key == null ? null : _key.GetValue(valueName);
            if (data == null)
                return ErrorFileNotFound;
            // Only a REG_DWORD value reads back as int: a string or a QWORD gives error 13, and
            // value stays 0.
            if (!(data is int))
                return ErrorInvalidData;
            value = (int)data;
            return ErrorSuccess;
        }

        public long Read(string valueName, out string value)
        {
            object data = _key == null ? null : _key.GetValue(valueName);
            // Any value type is converted to its string form, and value is null exactly when error
            // 2 is returned.
            value = data == null ? null : Convert.ToString(data);
            return data == null ? ErrorFileNotFound : ErrorSuccess;
        }

        public void Close()
        {
            if (_key != null)
            {
                _key.Close();
                _key = null;
            }
        }
    }
}
