/*
 * Records when updates were last checked, whether one is available, and whether auto-update was
 * enabled by accepting the license. MEF shares one instance per container.
 */
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Intel.SBA.Utils;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Common;


namespace Intel.SBA.ServiceManager.Common
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class UpdateData
    {
        /// <summary>
        /// Kept as a string, so callers must parse it back into a date.
        /// </summary>
        [XmlElement("LastCheckForUpdate")]
        public string LastCheckForUpdate { get; set; }

        [XmlElement("UpdateAvailable")]
        public bool UpdateAvailable { get; set; }

        [XmlElement("AutoUpdateEnableByAcceptingLicense")]
        public bool AutoUpdateEnableByAcceptingLicense { get; set; }

        public UpdateData()
        {
            // Formatted with the invariant culture, so the default text is the same whatever the
            // machine's locale.
            LastCheckForUpdate = DateTime.MinValue.ToString(CultureInfo.InvariantCulture);
            UpdateAvailable = false;
            AutoUpdateEnableByAcceptingLicense = false;
        }
    }
}
