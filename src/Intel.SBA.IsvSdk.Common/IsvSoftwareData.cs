using System;
using System.Xml.Serialization;

namespace Intel.SBA.IsvSdk.Common
{
    /// <summary>
    /// Values are serialized by name, so renaming a member changes the XML.
    /// </summary>
    public enum ExcecutableType
    {
        Process,
        Service
    }


    public class IsvSoftwareData
    {
        /// <summary>
        /// Actual name of the executable that needs to be monitored by SBA, for example "logmein.exe or server.exe"
        /// </summary>
        [XmlElement("ExecutableName")]
        public string ExecutableName { get; set; }

        /// <summary>
        /// Name of the application that would be displayed in Software Monitor tab. Example - LogMeIn
        /// </summary>
        [XmlElement("ApplicationName")]
        public string ApplicationName {get; set;}

        /// <summary>
        /// Defines if executable is a 'process' or 'service'
        /// </summary>
        [XmlElement("ExcecutableType")]
        public ExcecutableType ExcecutableType { get; set; }

        /// <summary>
        /// Serialized under the element name Guid.
        /// </summary>
        [XmlElement("Guid")]
        public string Guid { get; set; }
    }
}
