using System;
using System.Xml.Serialization;

namespace Intel.SBA.IsvSdk.Common
{
    /// <summary>
    /// This class is used to return back to ISV process that contains guid and registration key encrypted by a public key
    /// </summary>
    [Serializable]
    public class EncryptedApplicationRegistrationInfo
    {
        //ISV Token encrypted with a public key 
        [XmlElement("EncryptedPassword")]
        public byte[] EncryptedPassword { get; set; }

        //process guid
        [XmlElement("Guid")]
        public string Guid { get; set; }        
    }
}
