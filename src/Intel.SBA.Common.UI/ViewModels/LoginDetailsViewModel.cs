/*
 * Backs the service password prompt. The view fills Password, and OkCommand checks it with the
 * service manager. A wrong password shows an inline error; a correct one closes the window passed
 * as the command parameter with a positive dialog result. Communication and timeout failures raise
 * a localized message box, and other failures are only logged. ForgotPasswordCommand opens the
 * password recovery dialog.
 */
using System;
using System.Windows.Input;
using System.Security;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Common.Unsafe;
using Intel.SBA.Common.UI.Controls;
using Intel.SBA.Common.UI.Properties;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Utils;
using ErrorStatus = Intel.SBA.ServiceManager.Common.Status;
using MessageBox = System.Windows.MessageBox;
using System.Windows;

namespace Intel.SBA.Common.UI.ViewModels
{
    class LoginDetailsViewModel : ViewModelBase
    {
        #region Public Members

        private SecureString _password;
        public SecureString Password
        {
            get
            {
                // Created on first read, so the view has a SecureString to append to even when
                // none was set.
                return _password ?? (_password = new SecureString());
            }
            set { _password = value; }
        }

        private string _errorString;
        public string ErrorString
        {
            get
            {
                return _errorString;
            }
            set
            {
                // An equal value returns early, so setting it again raises no notification.
                if (value == _errorString)
                {
                    return;
                }
                _errorString = value;
                NotifyPropertyChanged("ErrorString");
            }
        }

        private bool _errorVisable;
        public bool ErrorVisable
        {
            get
            {
                return _errorVisable;
            }
            set
            {
                if (value == _errorVisable)
                {
                    return;
                }
                _errorVisable = value;
                NotifyPropertyChanged("ErrorVisable");
            }
        }

        public ICommand OkCommand
        {
            get
            {
                return new RelayCommand<Window>(param =>
                {
                    try
                    {
                        var manager = new Intel.SBA.ServiceManager.Common.ServiceManager();
                        // A wrong password keeps the dialog open, shows the error text and records
                        // a support entry.
                        if (!manager.IsServicePasswordOk(Password))
                        {
                            ErrorString = Resources.LoginDetailsViewModel_OkCommand_InvalidPassword;
                            ErrorVisable = true;
                            SbaLogger.Instance.SupportInfo(SupportInfo.InvalidPassword);
                        }
                        else
                        {
                            // The window arrives as the command parameter. Without one, a correct
                            // password leaves the dialog as it is.
                            if (param != null)
                            {
                                // WPF allows DialogResult only on a window opened with ShowDialog.
                                // Otherwise the exception it throws is logged by the last catch.
                                param.DialogResult = true;
                                param.Close();
                            }
                        }
                    }
                    catch (CommunicationLayerException ex)
                    {
                        if (ex.Status == ErrorStatus.CommunicationLayerException || ex.Status == ErrorStatus.TimoutException)
                        {
                            // Picks the message for the status, either communication failure or
                            // timeout. The user sees the localized text with the product name. The
                            // log receives the unlocalized text with the non-localized product
                            // name.
                            MessagesId messageId = ex.Status == ErrorStatus.CommunicationLayerException ? MessagesId.MsgCommunicationLayerException : MessagesId.MsgTimeoutException;
                            MessageBoxView.Error(string.Format(LocalizedMessages.GetMessage(messageId), GlobalApplicationInfo.ProductName));
                            SbaLogger.Instance.SupportInfo(string.Format(LocalizedMessages.GetUnlocalizedMessage(messageId), GlobalApplicationInfo.NonLocalizedProductName));
                        }
                        else
                        {
                            // Any other status is logged like any other failure.
                            SbaLogger.Instance.Error((Exception)ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        SbaLogger.Instance.Error(ex);
                    }
                });
            }
        }

        public bool IsAdminPassword { get; set; }

        public string PasswordPromptText 
        {
            get
            {
                // Computed on each read and not announced again, so IsAdminPassword should be set
                // before the view binds this text.
                if (IsAdminPassword) return Resources.LoginDetailsViewModel_PasswordPromptText_EnterYourAdminPassword;
                else return String.Format(Resources.LoginDetailsViewModel_EnterSBAPassword, ProductName);
            }
        }

        public ICommand ForgotPasswordCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    // The recovery view is modal and owned by the application's main window. Its
                    // view model builds the details model, which queries the service as it is
                    // constructed.
                    var window = new PasswordRecoveryView
                        {
                            DataContext = new PasswordRecoveryViewModel(),
                            Owner = Application.Current.MainWindow
                        };
                    window.ShowDialog();
                });
            }
        }
        #endregion Public Members
    }
}
