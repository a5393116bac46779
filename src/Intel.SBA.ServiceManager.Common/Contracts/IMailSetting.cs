namespace Intel.SBA.ServiceManager.Common.Contracts
{
    public interface IMailSetting
    {
        /// <summary>
        /// Host name and port of the SMTP server used for outgoing mail.
        /// </summary>
        string HostName { get; set; }
        int Port { get; set; }

        /// <summary>
        ///     Gets or sets SMTP login.
        /// </summary>
        string Login { get; set; }

        /// <summary>
        ///     Gets or sets SMTP server authentication type.
        /// </summary>
        MailServerAuthentication ServerAuthentication { get; set; }


        /// <summary>
        ///     Gets or sets value indicating whether HostName requires SSL connection.
        /// </summary>
        bool EnableSsl { get; set; }

        /// <summary>
        /// Set together with the SMTP data through SetSmtpConfiguration.
        /// </summary>
        string ComputerName { get; set; }

        /// <summary>
        /// Write-only, so the stored password can never be read back through this interface.
        /// </summary>
        string Password { set; }


        /// <summary>
        ///     Sets SMTP settings.
        /// </summary>
        /// <param name="smtpData"> Data. </param>
        /// <param name="computerName"> Computer name. </param>
        void SetSmtpConfiguration(SmtpData smtpData, string computerName);
    }
}
