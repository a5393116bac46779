/*
 * A generic Dictionary that can be written to and read from XML. Each pair becomes an entry
 * element that holds the key and then the value, each produced by an XmlSerializer for its own
 * type. WriteXml writes only the entries, so the enclosing element comes from the caller, and
 * ReadXml expects that same element around them.
 */
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Intel.SBA.Utils
{

    public class XmlSerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // An empty wrapper such as a self-closing tag is consumed and left without adding
            // anything. Existing entries are never cleared, here or below.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            reader.ReadStartElement();
            System.Xml.Serialization.XmlSerializer keySerializer =
                new System.Xml.Serialization.XmlSerializer(typeof(TKey));
            System.Xml.Serialization.XmlSerializer valueSerializer =
                new System.Xml.Serialization.XmlSerializer(typeof(TValue));
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("entry");
                reader.MoveToContent();
                // ReadOuterXml returns the whole key element and moves the reader past it, so the
                // next MoveToContent lands on the value element.
                TKey key = (TKey)keySerializer.Deserialize(new StringReader(reader.ReadOuterXml()));
                reader.MoveToContent();
                string sXml = reader.ReadOuterXml();
                TValue value = (TValue)valueSerializer.Deserialize(new StringReader(sXml));
                reader.ReadEndElement();
                reader.MoveToContent();
                // The indexer is used rather than Add, so a key that appears twice keeps its last
                // value instead of throwing.
                this[key] = value;
                
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            System.Xml.Serialization.XmlSerializer keySerializer =
                new System.Xml.Serialization.XmlSerializer(typeof(TKey));
            System.Xml.Serialization.XmlSerializer valueSerializer =
                new System.Xml.Serialization.XmlSerializer(typeof(TValue));
            // Keys and values are written in the dictionary's enumeration order. Each entry holds
            // exactly two child elements, which is the layout ReadXml consumes.
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                writer.WriteStartElement("entry");
                keySerializer.Serialize(writer, pair.Key);
                valueSerializer.Serialize(writer, pair.Value);
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
