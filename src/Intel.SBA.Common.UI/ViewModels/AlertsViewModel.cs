/*
 * Edits the alert mail settings of one application: who receives mail, whether alerts are sent and
 * how often. The constructor loads the stored settings and the SMTP state from the service
 * manager. The view then edits the properties and validates the recipient list through the string
 * indexer. Save writes the result back only when it differs from what is stored. Alerts count as
 * on only while mail is configured, and SettingsCommand re-reads that state after the settings
 * dialog closes.
 */
using System;
using System.Text;
using Intel.SBA.Common.UI.Controls;
using Intel.SBA.Common.UI.Properties;
using Intel.SBA.ServiceManager.Common;
using System.Windows;
using System.Windows.Input;
using System.Linq;

namespace Intel.SBA.Common.UI.ViewModels
{
    public class AlertsViewModel : ViewModelBase
    {
        /// <summary>
        /// Identifies whose settings the constructor reads and Save writes. It is fixed for the
        /// object's life.
        /// </summary>
        private readonly Guid _applicationId;
        private string _recipientMails;

        private bool _sendAlerts;
        private SendMailFrequency _sendMailFrequency;
        private DateTime _sendMailTime;
        /// <summary>
        /// The indexer sets this when it checks RecipientMails, and IsValid reads it. It starts
        /// true, so the model counts as valid before any check has run.
        /// </summary>
        private bool _isRecipientMailsValid = true;
        private bool _isMailConfigured;

        public AlertsViewModel(Guid applicationId)
        {
            _applicationId = applicationId;
            // Sets the default frequency before loading, so an application with no stored settings
            // shows Immediately.
            IsMailFrequencyImmediately = true;

            var serviceManager = new ServiceManager.Common.ServiceManager();
            AppMailSettings appMailSettings = serviceManager.GetAppMailSettings(_applicationId);

            if (appMailSettings != null)
            {
                var mails = new StringBuilder();
                foreach (string mail in appMailSettings.RecipientMails)
                {
                    if (mails.Length != 0)
                    {
                        mails.Append(", ");
                    }
                    mails.Append(mail);
                }

                RecipientMails = mails.ToString();
                // This runs after RecipientMails is set. The SendAlerts setter clears the
                // recipients when given false, so a stored list is not shown for an application
                // with alerts off.
                SendAlerts = appMailSettings.SendAlerts;
                // A stored None frequency is shown as Immediately, so one of the two frequency
                // options is selected.
                SendMailFrequency = appMailSettings.SendMailFrequency != SendMailFrequency.None
                                        ? appMailSettings.SendMailFrequency
                                        : SendMailFrequency.Immediately;
            }

            SetIsMailConfigured();
        }

        private void SetIsMailConfigured()
        {
            var serviceManager = new ServiceManager.Common.ServiceManager();
            string subject;
            SmtpData data = serviceManager.GetSmtpConfiguration(out subject);
            // Mail counts as configured only when SMTP data exists and has a non-empty login. The
            // subject returned alongside it is not needed here.
            IsMailConfigured = data != null && !string.IsNullOrEmpty(data.Login);
        }

        public Action<string> SelectedTabChanged { get; set; }

        public bool IsMailConfigured
        {
            get { return _isMailConfigured; }
            set
            {
                _isMailConfigured = value;
                NotifyPropertyChanged("IsMailConfigured");
                NotifyPropertyChanged("IsMailNotConfigured");
            }
        }

        /// <summary>
        /// Inverse of IsMailConfigured for binding. Setting it sets IsMailConfigured to the
        /// opposite value, which raises both notifications.
        /// </summary>
        public bool IsMailNotConfigured
        {
            get { return !IsMailConfigured; }
            set { IsMailConfigured = !value; }
        }

        /// <summary>
        /// Must be set before SettingsCommand runs, since the command calls it without a null
        /// check.
        /// </summary>
        public Func<Window> GenerateNewApplicationSettingsView { private get; set; }

        public ICommand SettingsCommand
        {
            get
            {
                // A new command is built on each read. The settings dialog opens when the service
                // is not yet configured, or when GetPassword returns true. After the modal dialog
                // closes, the SMTP state is read again, so IsMailConfigured reflects any change
                // made there.
                return new RelayCommand(param =>
                    {
                        System.Security.SecureString password;
                        var loginService = new LoginService();
                        if (!LoginService.CheckServiceConfigured() || loginService.GetPassword(out password))
                        {
                            GenerateNewApplicationSettingsView().ShowDialog();
                            SetIsMailConfigured();
                        }
                    });
            }
        }

        public bool SendAlerts
        {
            // Reads false whenever mail is not configured, whatever was last set, so Save and
            // validation treat alerts as off in that case.
            get { return _sendAlerts && IsMailConfigured; }
            set
            {
                _sendAlerts = value;
                if (!value)
                {
                    // Turning alerts off discards the typed recipients.
                    RecipientMails = null;
                }

                NotifyPropertyChanged("SendAlerts");
            }
        }

        public DateTime SendMailTime
        {
            get { return _sendMailTime; }
            set
            {
                _sendMailTime = value;
                NotifyPropertyChanged("SendMailTime");
            }
        }

        public string RecipientMails
        {
            get { return _recipientMails; }
            set
            {
                _recipientMails = value;
                // Announcing RecipientMails makes a bound view ask the indexer again, so the error
                // text follows each edit.
                NotifyAllValidatedFields();
            }
        }

        public SendMailFrequency SendMailFrequency
        {
            get { return _sendMailFrequency; }
            set
            {
                _sendMailFrequency = value;
                NotifyPropertyChanged("SendMailFrequency");
                // Both option flags are derived from the frequency, so each change announces them
                // too.
                NotifyPropertyChanged("IsMailFrequencyImmediately");
                NotifyPropertyChanged("IsMailFrequencyOnceAday");
            }
        }

        public bool IsMailFrequencyOnceAday
        {
            get { return SendMailFrequency == SendMailFrequency.OnceAday; }
            // Setting false leaves the frequency alone. Only choosing an option changes it, as
            // with a radio button pair.
            set
            {
                if (value)
                {
                    SendMailFrequency = SendMailFrequency.OnceAday;
                }

                NotifyPropertyChanged("IsMailFrequencyOnceAday");
            }
        }

        public bool IsMailFrequencyImmediately
        {
            get { return SendMailFrequency == SendMailFrequency.Immediately; }
            set
            {
                if (value)
                {
                    SendMailFrequency = SendMailFrequency.Immediately;
                }

                NotifyPropertyChanged("IsMailFrequencyImmediately");
            }
        }

        public void Save(System.Security.SecureString servicePassword)
        {
            var serviceManager = new ServiceManager.Common.ServiceManager();
            // Reads the SendAlerts getter, so settings are saved with alerts off while mail is not
            // configured.
            var appMailSettings = new AppMailSettings
                {
                    ApplicationId = _applicationId,
                    SendAlerts = SendAlerts,
                    SendMailFrequency = SendMailFrequency
                };

            if (!string.IsNullOrEmpty(RecipientMails))
            {
                foreach (string s in RecipientMailCollection)
                {
                    appMailSettings.RecipientMails.Add(s);
                }
            }

            var oldAppSettings = serviceManager.GetAppMailSettings(_applicationId);
            // Recipients are compared by count and set difference both ways, so order does not
            // matter. Old [a, b] matches new [b, a]; old [a, a] does not match new [a, b].
            if (oldAppSettings != null && oldAppSettings.RecipientMails != null &&
                oldAppSettings.RecipientMails.Count() == appMailSettings.RecipientMails.Count() &&
                oldAppSettings.RecipientMails.Except(appMailSettings.RecipientMails).Count() == 0 &&
                appMailSettings.RecipientMails.Except(oldAppSettings.RecipientMails).Count() == 0)
            {
                // Skips the write when the recipients match and the alert state is unchanged. That
                // means both old and new have alerts off, or both have them on with the same
                // frequency. For example, old on/Immediately and new on/OnceAday is saved. Old
                // off/Immediately and new off/OnceAday is not, since frequency is ignored while
                // alerts are off.
                if (!oldAppSettings.SendAlerts && !appMailSettings.SendAlerts ||
                    oldAppSettings.SendAlerts && appMailSettings.SendAlerts && oldAppSettings.SendMailFrequency == appMailSettings.SendMailFrequency)
                {
                    return;
                }
            }

            serviceManager.SetAppMailSettings(servicePassword, appMailSettings);
        }

        private System.Collections.Generic.IEnumerable<string> RecipientMailCollection
        {
            get
            {
                return RecipientMails.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(item => item.Trim());
            }
        }

        public override bool IsValid
        {
            // Valid when alerts are off, when NeedToValidateFields is false, or when the last
            // recipient check passed. It therefore depends on the indexer having been evaluated
            // for RecipientMails.
            get { return !SendAlerts || !NeedToValidateFields || _isRecipientMailsValid; }
        }

        public override string this[string columnName]
        {
            get
            {
                // Only RecipientMails is validated; any other name returns no error. An empty
                // list, or any address that MailValidation.IsValidEmail rejects, returns its own
                // message and marks the field invalid. Otherwise the field is marked valid,
                // including when alerts are off.
                if (columnName.Equals("RecipientMails"))
                {
                    if (SendAlerts && NeedToValidateFields)
                    {
                        if (string.IsNullOrEmpty(RecipientMails))
                        {
                            _isRecipientMailsValid = false;
                            return Resources.EmailSettingsRequiredField;
                        }

                        if (RecipientMailCollection.Any(recipient => !MailValidation.IsValidEmail(recipient)))
                        {
                            _isRecipientMailsValid = false;
                            return Resources.EmailSettingsInvalidField;
                        }
                    }

                    _isRecipientMailsValid = true;
                }

                return null;
            }
        }

        /// <summary>
        /// RecipientMails is the only validated field, so it is the only one announced again.
        /// </summary>
        protected override void NotifyAllValidatedFields()
        {
            NotifyPropertyChanged("RecipientMails");
        }
    }
}
