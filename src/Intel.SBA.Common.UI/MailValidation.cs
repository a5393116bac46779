using System.Text.RegularExpressions;

namespace Intel.SBA.Common.UI
{
    public static class MailValidation
    {
        /// <summary>
        /// One "@" between a local part and a domain that has a dot, with no spaces: "a@b.com"
        /// passes, "a@b", "a b@c.com" and "a@@b.com" fail.
        /// </summary>
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public static bool IsValidEmail(string email)
        {
            return EmailPattern.IsMatch(email);
        }
    }
}
