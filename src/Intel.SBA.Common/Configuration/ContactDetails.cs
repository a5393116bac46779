namespace Intel.SBA.Common.Configuration
{
    /// <summary>
    /// The reseller's contact details in the UI settings; UiSettingsData resets them to an empty
    /// set.
    /// </summary>
    public class ContactDetails
    {
    }
}
