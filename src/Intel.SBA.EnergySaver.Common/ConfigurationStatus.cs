namespace Intel.SBA.EnergySaver.Common
{
    /// <summary>
    /// Whether the energy saver has been configured, as the service reports it.
    /// </summary>
    public enum ConfigurationStatus
    {
        NotConfigured,
        Configured
    }
}
