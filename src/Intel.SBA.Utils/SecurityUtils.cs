using System.Security;
using Intel.SBA.IsvSdk.Common;

namespace Intel.SBA.Utils
{
    /// <summary>
    /// The SecureString conversions of IsvCommomnUtils under the names the other parts call.
    /// </summary>
    public static class SecurityUtils
    {
        public static SecureString ConvertToSecureString(string value)
        {
            return value.StringToSecureString();
        }

        public static string ConvertToString(SecureString value)
        {
            return value.SecureStringToString();
        }

        public static char[] ToCharArray(this SecureString value)
        {
            return value.SecureStringToCharArray();
        }
    }
}
