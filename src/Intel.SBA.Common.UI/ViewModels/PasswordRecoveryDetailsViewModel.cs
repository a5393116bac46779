/*
 * Resets the service password by answering security questions. The constructor asks the service
 * which questions were chosen and looks up their localized text. The view fills in three answers
 * and enters the new password twice. OkCommand checks the input in order, sends the answers for
 * validation and, when they are accepted, resets the password and closes the window. The two
 * SecureStrings are owned here and wiped on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Security;

using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Common.UI.Controls;
using Intel.SBA.Common.UI.Properties;
using Intel.SBA.Common.Unsafe;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Utils;
using ErrorStatus = Intel.SBA.ServiceManager.Common.Status;

namespace Intel.SBA.Common.UI.ViewModels
{
    class PasswordRecoveryDetailsViewModel : ViewModelBase, IDisposable
    {
        #region Public Members
        
        /// <summary>
        /// Guards Dispose so that a second call does nothing.
        /// </summary>
        private bool _disposed;

        private readonly ServiceManager.Common.ServiceManager _serviceManager;

        /// <summary>
        /// Answers start empty, so the dialog opens with blank boxes and the completeness check in
        /// OkCommand fails until each one is filled.
        /// </summary>
        private string _remediationAnswerOne = string.Empty;
        private string _remediationAnswerTwo = string.Empty;
        private string _remediationAnswerThree = string.Empty;
        private SecureString _password = new SecureString();
        private SecureString _passwordConfirm = new SecureString();

        /// <summary>
        /// Result of the last answer check, set in OkCommand.
        /// </summary>
        private Boolean _answerValidated = false;

        private Boolean _errorVisable = false;
        private Boolean _enableResetPasswordPanel = true;

        private Dictionary<String, String> _remediationQuestionCollection;

        public PasswordRecoveryDetailsViewModel()
        {
            if (_serviceManager == null)
            {
                _serviceManager = new Intel.SBA.ServiceManager.Common.ServiceManager();
            }

            string remediationQuestion;
            // The reply is a comma-separated list of question keys. For example,
            // "SecurityQuestionText03,SecurityQuestionText07,SecurityQuestionText11" gives the
            // texts for 03, 07 and 11.
            _serviceManager.GetRemediationQuestion(out remediationQuestion);

            var remediationQuestions = remediationQuestion.Split(new char[] { ',' });
            // At least three keys are needed. Extra keys are ignored, and with fewer the question
            // texts stay null. A key missing from the table makes the dictionary indexer throw
            // KeyNotFoundException.
            if (remediationQuestions.Count() > 2)
            {
                RemediationQuestionOne = RemediationQuestionCollection[remediationQuestions[0]];
                RemediationQuestionTwo = RemediationQuestionCollection[remediationQuestions[1]];
                RemediationQuestionThree = RemediationQuestionCollection[remediationQuestions[2]];
            }
        }

        public Dictionary<String, String> RemediationQuestionCollection
        {
            get
            {
                // Built on first read and reused after that. It maps each of the fourteen question
                // keys to its localized text.
                if (_remediationQuestionCollection == null)
                {
                    _remediationQuestionCollection = new Dictionary<string, string>
                                                      {
                                                          {"SecurityQuestionText01", Resources.SecurityQuestionText01},
                                                          {"SecurityQuestionText02", Resources.SecurityQuestionText02},
                                                          {"SecurityQuestionText03", Resources.SecurityQuestionText03},
                                                          {"SecurityQuestionText04", Resources.SecurityQuestionText04},
                                                          {"SecurityQuestionText05", Resources.SecurityQuestionText05},
                                                          {"SecurityQuestionText06", Resources.SecurityQuestionText06},
                                                          {"SecurityQuestionText07", Resources.SecurityQuestionText07},
                                                          {"SecurityQuestionText08", Resources.SecurityQuestionText08},
                                                          {"SecurityQuestionText09", Resources.SecurityQuestionText09},
                                                          {"SecurityQuestionText10", Resources.SecurityQuestionText10},
                                                          {"SecurityQuestionText11", Resources.SecurityQuestionText11},
                                                          {"SecurityQuestionText12", Resources.SecurityQuestionText12},
                                                          {"SecurityQuestionText13", Resources.SecurityQuestionText13},
                                                          {"SecurityQuestionText14", Resources.SecurityQuestionText14}
                                                      };
                }
                return _remediationQuestionCollection;
            }
        }

        /// <summary>
        /// Plain properties without notification. The constructor sets them before the view binds.
        /// </summary>
        public string RemediationQuestionOne { get; set; }
        public string RemediationQuestionTwo { get; set; }
        public string RemediationQuestionThree { get; set; }


        public string RemediationAnswerOne
        {
            get { return _remediationAnswerOne; }
            set
            {
                _remediationAnswerOne = value;
                NotifyPropertyChanged("RemediationAnswerOne");
            }
        }

        public string RemediationAnswerTwo
        {
            get { return _remediationAnswerTwo; }
            set
            {
                _remediationAnswerTwo = value;
                NotifyPropertyChanged("RemediationAnswerTwo");
            }
        }

        public string RemediationAnswerThree
        {
            get { return _remediationAnswerThree; }
            set
            {
                _remediationAnswerThree = value;
                NotifyPropertyChanged("RemediationAnswerThree");
            }
        }

        public bool ErrorVisable
        {
            get { return _errorVisable; }
            set
            {
                _errorVisable = value;
                NotifyPropertyChanged("ErrorVisable");
            }
        }

        public SecureString Password
        {
            get { return _password; }
            set 
            { 
                _password = value;
                NotifyPropertyChanged("Password");
                // Strength and the mismatch flag are derived from the password, so both are
                // announced with it.
                NotifyPropertyChanged("PasswordStrenght");
                NotifyPropertyChanged("PasswordErrorMatchVisable");
            }
        }

        public SecureString PasswordConfirm
        {
            get { return _passwordConfirm; }
            set
            {
                _passwordConfirm = value;
                NotifyPropertyChanged("PasswordConfirm");
                NotifyPropertyChanged("PasswordErrorMatchVisable");
            }
        }

        public Int32 PasswordStrenght
        {
            get
            {
                // Casts the strength level from PasswordProtection to an integer for a bound
                // meter.
                return (Int32)PasswordProtection.CalculatePasswordStrength(_password);
            }
        }

        public Int32 PasswordMaxStrenght
        {
            get
            {
                // GetUpperBound(0) of the enum's value array is the value count minus one. With
                // five values the maximum is 4, which matches the top level when levels run from
                // 0.
                return Enum.GetValues(typeof(PasswordStrengths)).GetUpperBound(0);
            }
        }

        public bool PasswordErrorMatchVisable
        {
            get
            {
                // True while the two entries differ, including when one is empty and the other is
                // not.
                return !Intel.SBA.Common.Unsafe.SecurityUtilsUnsafe.SecureStringEqual(this.Password, this.PasswordConfirm);
            }
        }

        public bool EnableResetPasswordPanel
        {
            get { return _enableResetPasswordPanel; }
            set
            {
                _enableResetPasswordPanel = value;
                NotifyPropertyChanged("EnableResetPasswordPanel");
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
                            // The checks run in this order, and each failure stops the command.
                            // All three answers must be present, the passwords must match, and the
                            // password must be at most 32 characters. Then the service must be
                            // configured. A missing answer shows the inline error instead of a
                            // message box.
                            if (string.IsNullOrEmpty(RemediationAnswerOne) ||
                                string.IsNullOrEmpty(RemediationAnswerTwo) ||
                                string.IsNullOrEmpty(RemediationAnswerThree))
                            {
                                ErrorVisable = true;
                                return;
                            }

                            if (!this.Password.SecureStringEqual(this.PasswordConfirm))
                            {
                                MessageBoxView.Error(Resources.PasswordProtectionView_PasswordDoNotMatch);
                                return;
                            }

                            if (this.Password.Length > 32)
                            {
                                MessageBoxView.Error(Resources.PasswordProtectionView_PasswordIsTooLong);
                                return;
                            }

                            // When the service is not configured, nothing more happens and the
                            // window stays open.
                            if (_serviceManager.IsServiceConfigured())
                            {
                                // The two-digit lengths of the first two answers come first, so
                                // the combined string can be split again; the third answer is the
                                // remainder. For "cat", "blue" and "Paris" the result is
                                // "0304catblueParis". An answer of 100 or more characters gives
                                // three digits here.
                                var answers = string.Format("{0}{1}{2}{3}{4}", 
                                                            RemediationAnswerOne.Length.ToString("00"),
                                                            RemediationAnswerTwo.Length.ToString("00"),
                                                            RemediationAnswerOne, 
                                                            RemediationAnswerTwo, 
                                                            RemediationAnswerThree);

                                try
                                {
                                    _answerValidated = _serviceManager.IsRemediationAnswerOk(SecurityUtils.ConvertToSecureString(answers));
                                    // A rejected answer shows the inline error, and an accepted
                                    // one hides it.
                                    ErrorVisable = !_answerValidated;

                                    if (_answerValidated)
                                    {
                                        if (Password.Length == 0)
                                        {
                                            bool globalconfirmationResult = true;
                                            // The flag is read right after this call, so it relies
                                            // on the callback having run before WarnConfirm
                                            // returns. A null or negative result cancels the reset
                                            // and leaves the window open.
                                            MessageBoxView.WarnConfirm(string.Format(Resources.PasswordProtectionViewModel_WarningEmptyPassword, GlobalApplicationInfo.ProductName), result =>
                                                {
                                                    if (!result.HasValue || !result.Value)
                                                    {
                                                        globalconfirmationResult = false;
                                                    }
                                                },
                                            false);

                                            if (!globalconfirmationResult)
                                            {
                                                return;
                                            }
                                        }

                                        // The answers are converted again into a new SecureString
                                        // for this call.
                                        _serviceManager.ResetServicePassword(this.Password, SecurityUtils.ConvertToSecureString(answers));
                                        // The window is closed without setting DialogResult.
                                        if (param != null)
                                        {
                                            param.Close();
                                        }
                                    }
                                }
                                catch (CommunicationLayerException ex)
                                {
                                    // Communication and timeout failures are shown to the user
                                    // with the product name and logged unlocalized. Any other
                                    // status is only logged.
                                    if (ex.Status == ErrorStatus.CommunicationLayerException || ex.Status == ErrorStatus.TimoutException)
                                    {
                                        MessagesId messageId = ex.Status == ErrorStatus.CommunicationLayerException ? MessagesId.MsgCommunicationLayerException : MessagesId.MsgTimeoutException;
                                        MessageBoxView.Error(string.Format(LocalizedMessages.GetMessage(messageId), GlobalApplicationInfo.ProductName));
                                        SbaLogger.Instance.SupportInfo(string.Format(LocalizedMessages.GetUnlocalizedMessage(messageId), GlobalApplicationInfo.NonLocalizedProductName));
                                    }
                                    else
                                    {
                                        SbaLogger.Instance.Error((Exception)ex);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any other failure, including one raised by the checks or the lookup,
                            // is logged and the window stays open.
                            SbaLogger.Instance.Error(ex);
                        }
                    });
            }
        }
        #endregion Public Members

        #region Dispose methods

        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            // The SecureStrings are wiped and released only on an explicit Dispose. The finalizer
            // path sets only the flag, because other managed objects may already be finalized by
            // then.
            if (disposing)
            {
                if (_password != null)
                {
                    _password.Clear();
                    _password.Dispose();
                    // With the fields nulled, Password and PasswordConfirm read null after
                    // disposal.
                    _password = null;
                }
                if (_passwordConfirm != null)
                {
                    _passwordConfirm.Clear();
                    _passwordConfirm.Dispose();
                    _passwordConfirm = null;
                }
            }

            _disposed = true;
        }

        /// <summary>
        /// Default implementation of IDisposable pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Once the strings are released, the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when Dispose was never called.
        /// </summary>
        ~PasswordRecoveryDetailsViewModel()
        {
            Dispose(false);
        }
        #endregion Dispose methods
    }
}
