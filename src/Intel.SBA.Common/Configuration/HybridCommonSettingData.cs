/*
 * Reads the shared hybrid settings from the application data folder, and accepts them only as a
 * signed envelope. BackgroundColorExists tells callers whether the stored color can be used.
 */
using System.Xml.Serialization;
using Intel.SBA.Utils;

namespace Intel.SBA.Common.Configuration
{
    /// <summary>
    /// Hybrid settings shared by every culture, read from a signed file.
    /// </summary>
    [XmlRoot("HybridCommonSettingData")]
    public class HybridCommonSettingData : XmlFile<HybridCommonSettingData>
    {
        protected static string FileName =
            GlobalApplicationInfo.ApplicationDataPath + LocalizedMessages.GetMessage(NonLocalizedMessagesId.HybridCommonSettingDataString);

        public static HybridCommonSettingData Load()
        {
            // Signed means a missing file is not created. A file that fails its check loads as an
            // empty object with its status set, so BackgroundColor may be null.
            return Load(FileName, XmlFileSecurity.Signed);
        }

        [XmlElement("BackgroundColor")]
        public string BackgroundColor { get; set; }

        [XmlIgnore]
        public bool BackgroundColorExists
        {
            get { return !StringUtils.IsTrimmedStringNullOrEmpty(BackgroundColor); }
        }
    }
}
