using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace Intel.SBA.IsvSdk.Common
{
    public class Serializer
    {
        /// <summary>
        /// This method serializes object instance to string
        /// </summary>
        /// <param name="obj">any serializable object instance</param>
        /// <returns></returns>
        public static string SerializeObject(object obj)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();

                XmlSerializer xs = new XmlSerializer(obj.GetType());
                // Writes UTF8 with a byte order mark; the decoded string may start with that mark.
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                xs.Serialize(xmlTextWriter, obj);

                return new UTF8Encoding().GetString(((MemoryStream)xmlTextWriter.BaseStream).ToArray());
            }
            catch (Exception)
            {
                // Any serialization error yields an empty string instead of an exception.
                return string.Empty;
            }

        }

        /// <summary>
        /// This method deserializes string to object instance. Instance type is passed as a parameter.
        /// </summary>
        /// <param name="xml">serialized object instance</param>
        /// <param name="typ">type of object instance to deserialize to</param>
        /// <returns></returns>
        public static object DeserializeObject(string xml, Type typ)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }
            
            if (typ == null)
            {
                throw new ArgumentNullException("typ");
            }

            XmlSerializer serializer = new XmlSerializer(typ);
            MemoryStream memStream = new MemoryStream(new UTF8Encoding().GetBytes(xml));

            try
            {
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memStream, Encoding.UTF8);
               
                // Reads straight from the stream; the writer created above is not used.
                return serializer.Deserialize(memStream);
            }
            finally
            {
                memStream.Close(); 
            }

            
        }
    }
}
