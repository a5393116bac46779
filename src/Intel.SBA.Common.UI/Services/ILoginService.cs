using System.Security;

namespace Intel.SBA.Common.UI.Services
{
    /// <summary>
    /// Asks for, caches and forgets the service password.
    /// </summary>
    public interface ILoginService
    {
        bool GetPassword(out SecureString password);
        bool GetPasswordWithNoLogin(out SecureString password);
        bool LogIn();
        bool SimpleLogIn(SecureString password, bool isEmpty);
        void LogOut();
    }
}
