namespace Intel.SBA.ServiceManager.Common.Contracts
{
    /// <summary>
    /// SendMail goes through the client's queue, while SendTestMail uses settings passed in by the
    /// caller, so a configuration can be tried before it is saved.
    /// </summary>
    public interface IMailClient
    {
        /// <summary>
        /// Sends mail from SBA using mail client queue.
        /// </summary>
        /// <param name="message">Message to be sent</param>
        void SendMail(SbaMessage message);

        /// <summary>
        /// Send mail simulating setting given smpt server params
        /// </summary>
        /// <param name="smtpSettings">Smtp settings</param>
        /// <param name="subject">mail subject </param>
        /// <param name="body">mail body</param>
        void SendTestMail(SmtpData smtpSettings, string subject, string body);
    }
}
