/*
 * Stores passwords as SecureString values keyed by name, with custom XML reading and writing. On
 * disk each password is the Base64 form of its ASCII bytes, so "abc" becomes bytes 61 62 63 and is
 * written as "YWJj". WriteXml emits only the entry elements; the enclosing IsvCredentials element
 * belongs to the caller, which ReadXml expects to find at the reader's position.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Intel.SBA.Utils;

namespace Intel.SBA.ServiceManager.Common
{
    /// <summary>
    ///  Dictionary of passwords which Base64-encodes each password when serializing and
    /// decodes it when deserializing.
    /// </summary>
    [Serializable]    
    public class IsvCredentials : Dictionary<string, SecureString>, IXmlSerializable
    {        
        /// <summary>
        /// Returning null is the usual answer for IXmlSerializable types that supply no schema.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }       

        /// <summary>
        /// Decodes all passwords and puts them in the dictionary
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public void ReadXml(XmlReader reader)
        {
            // If the reader is on some other element, nothing is consumed and the dictionary stays
            // unchanged.
            if (!reader.Name.Equals("IsvCredentials", StringComparison.InvariantCulture))
                return;

            // An empty element holds no entries; reading past it leaves the reader after the
            // element, as a full read would.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();

            // The MoveToContent after each entry skips whitespace, so the loop meets either the
            // next entry or the closing element.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("entry");
                reader.MoveToContent();
                string key = reader.ReadElementString("Key");                
                reader.MoveToContent();

                SecureString value = SecurityUtils.ConvertToSecureString(
                    Encoding.ASCII.GetString(Convert.FromBase64String(reader.ReadElementString("Value"))));
                
                reader.ReadEndElement();
                reader.MoveToContent();                
                // A repeated key overwrites the earlier entry instead of throwing.
                this[key] = value;
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// Encodes all passwords and writes them to the file
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        public void WriteXml(XmlWriter writer)
        {            
            foreach (KeyValuePair<string, SecureString> pair in this)
            {
                writer.WriteStartElement("entry");
                writer.WriteElementString("Key", pair.Key);
                // A null password is written as an empty Value element.
                string value = pair.Value == null ? 
                    "" : Convert.ToBase64String(Encoding.ASCII.GetBytes(SecurityUtils.ConvertToString(pair.Value)));
                writer.WriteElementString("Value", value);
                writer.WriteEndElement();
            }
        }
    }
}
