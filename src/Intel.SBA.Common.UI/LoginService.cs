/*
 * Holds one process-wide login state for the UI: the cached password, an empty-password flag, an
 * idle timer and the login and logout events. All of these are static, so every instance shares
 * them. A caller asking for the password gets the cached one; otherwise LogIn checks the UI
 * settings, the service configuration and whether the service accepts an empty password, and only
 * then shows a modal login dialog. A successful dialog or SimpleLogIn starts the idle timer. Its
 * callback logs out and clears the password once the user has been idle for five minutes.
 */
using System;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Common.UI.Controls;
using Intel.SBA.Common.UI.Services;
using Intel.SBA.Common.UI.ViewModels;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Utils;

namespace Intel.SBA.Common.UI
{
    class LoginService: ILoginService
    {
        /// <summary>
        /// Idle limit and timer period in milliseconds: 5 * 60 * 1000 = 300000, which is five
        /// minutes.
        /// </summary>
        private const int Idletime = 5 * 60 * 1000;

        public static uint IdleTime { get; set; }

        /// <summary>
        /// Cached password shared by all instances. Null means logged out. GetPassword hands out
        /// this same reference.
        /// </summary>
        private static SecureString _password = null;
        
        /// <summary>
        /// Created by the first constructor and reused by every later instance.
        /// </summary>
        private static Timer _aTimer = null;

        private static bool _isEmptyPassword;
        public static bool IsEmptyPassword 
        {
            get { return _isEmptyPassword; }
            set { _isEmptyPassword = value; }
        }

        public static event EventHandler LogInEvent;
        public static event EventHandler LogOutEvent;


        /// <summary>
        /// The Timer(callback) overload starts with infinite due time and period, so nothing fires
        /// before a login calls Change.
        /// </summary>
        public LoginService()
        {
            if (_aTimer==null)
            {
                _aTimer = new Timer(CheckTimer);
            }
        }
 

        /// <summary>
        /// Returns the cached password without prompting. When none is cached it runs LogIn, which
        /// may show the dialog, and on failure gives null and false.
        /// </summary>
        public bool GetPassword(out SecureString password)
        {
            if (_password != null)
            {
                password = _password;
                return true;
            }
            else  
            {
                if (this.LogIn())
                {
                    password = _password;
                    return true;
                }
            }
            password = null;
            return false;
        }

        /// <summary>
        /// Like GetPassword but never prompts: with no cached login it gives a null password and
        /// false.
        /// </summary>
        public bool GetPasswordWithNoLogin(out SecureString password)
        {
            password = null;
            if (_password != null)
            {
                password = _password;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Steps run in order and stop at the first failure, clearing the cached password:
        /// corrupted UI settings, an unconfigured service, the empty-password check, then the
        /// dialog. Exceptions from the service checks are logged and shown as a login error rather
        /// than thrown.
        /// </summary>
        public bool LogIn()
        {
            if (GlobalApplicationInfo.UiSettingDataIsCorrupted)
            {
                // unreadable UI settings informs the user
                MessageBoxView.Error(String.Format(LocalizedMessages.GetMessage(MessagesId.LoginFailed), GlobalApplicationInfo.ProductName));
                _password = null;
                return false;
            }

            // check if service is configured
            try
            {
                if (CheckServiceConfigured() == false)
                {
                    _password = null;
                    return false;
                }
            }
            catch (Exception ex)
            {
                SbaLogger.Instance.Error(ex);
                MessageBoxView.Error(String.Format(LocalizedMessages.GetMessage(MessagesId.LoginFailed), GlobalApplicationInfo.ProductName));
                _password = null;
                return false;
            }

            try
            {
                // When the service accepts an empty password the user is logged in without the
                // dialog, with an empty secure string cached.
                if (CheckEmptyPassword())
                {
                    // Fire LogIn event
                    if (LogInEvent != null)
                        LogInEvent(this, null);
                    // LogInEvent handlers have already run at this point, before the password is
                    // cached.
                    _password = SecurityUtils.ConvertToSecureString("");
                    _isEmptyPassword = true;
                    return true;
                }
            }
            catch (Exception ex)
            {
                SbaLogger.Instance.Error(ex);
                MessageBoxView.Error(String.Format(LocalizedMessages.GetMessage(MessagesId.LoginFailed), GlobalApplicationInfo.ProductName));
                _password = null;
                return false;
            }
       
            // The dialog is owned by the application's main window, and ShowDialog blocks until it
            // closes.
            var vm = new LoginViewModel();

            var view = new LoginView
            {
                DataContext = vm,
                Owner =System.Windows.Application.Current.MainWindow
            };

            bool? res = view.ShowDialog();

            // ShowDialog gives null or false when the dialog is cancelled or closed, which clears
            // the password. Only true logs in.
            if (res != null && res.Value == true)
            {
                // Fire LogIn event
                if (LogInEvent != null)
                    LogInEvent(this, null);

                _password = vm.DetailsViewModel.Password;
                // A null password from the dialog leaves the empty-password flag as it was.
                if (vm.DetailsViewModel.Password != null)
                {
                    _isEmptyPassword = vm.DetailsViewModel.Password.Length == 0;
                }
                // Due time 0 makes CheckTimer run at once, and it then reschedules itself from the
                // actual idle time.
                _aTimer.Change(0, Idletime);
                return true;
            }
            
            _password = null;
            return false;
        }

        /// <summary>
        /// Logs in with a password obtained elsewhere and skips the service checks and the dialog.
        /// Only corrupted UI settings make it fail. The caller states whether the password is
        /// empty.
        /// </summary>
        public bool SimpleLogIn(SecureString password, bool isEmpty)
        {
            if (GlobalApplicationInfo.UiSettingDataIsCorrupted)
            {
                // unreadable UI settings informs the user
                MessageBoxView.Error(String.Format(LocalizedMessages.GetMessage(MessagesId.LoginFailed), GlobalApplicationInfo.ProductName));
                _password = null;
                return false;
            }

            // Fire LogIn event
            if (LogInEvent != null)
                LogInEvent(this, null);

            _password = password;
            _isEmptyPassword = isEmpty;

            _aTimer.Change(0, Idletime);
            return true;
        }

        /// <summary>
        /// Timer callback on a thread-pool thread, so LogOut and its LogOutEvent handlers also run
        /// off the UI thread. The idle value is compared with Idletime in the same units.
        /// </summary>
        private void CheckTimer(object sender)
        {
            uint idle = Win32.GetIdleTime();
            if (idle >= Idletime)
            {
                // The timer rests until the next login starts it again.
                _aTimer.Change(Timeout.Infinite, Timeout.Infinite);
                LogOut();
            }
            else
            {
                // Here idle < Idletime, so the due time stays positive. For example, 120000 ms idle
                // means the next check comes in 300000 - 120000 = 180000 ms.
                _aTimer.Change(Idletime - idle, Idletime);         
            }
        }

        /// <summary>
        /// Raises LogOutEvent before clearing the cached password, so handlers still see the
        /// logged-in state. A direct call leaves the idle timer as it is.
        /// </summary>
        public void LogOut()
        {
            if (LogOutEvent != null)
                LogOutEvent(this, null); 

            _password = null;
        }
        /// <summary>
        /// Creates a new ServiceManager on each call. Exceptions propagate to the caller, and LogIn
        /// catches them.
        /// </summary>
        public static bool CheckServiceConfigured()
        {
            var serviceManager = new ServiceManager.Common.ServiceManager();
            return (serviceManager.IsServiceConfigured());
        }

        /// <summary>
        /// Asks the service whether an empty password works only when the flag is set or nothing is
        /// cached; otherwise it returns the stored flag. Example: when logged out, _password is
        /// null, so the flag becomes true and the service is queried, and a false answer clears the
        /// flag.
        /// </summary>
        public static bool CheckEmptyPassword()
        {
            // ORing in a missing password means being logged out always forces a fresh service
            // check.
            IsEmptyPassword |= _password == null;
            if (IsEmptyPassword)
            {
                var serviceManager = new ServiceManager.Common.ServiceManager();
                var isEmptyPassword = serviceManager.IsServicePasswordOk(SecurityUtils.ConvertToSecureString(""));
                IsEmptyPassword = isEmptyPassword;
                return isEmptyPassword;
            }
            return IsEmptyPassword;
        }
    }
}
