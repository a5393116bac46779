/*
 * Keeps named sources in two lists, one for each SourceType, and gives out numeric ids whose range
 * shows which list an entry is in. AddSource picks the list and its id offset, reuses an entry
 * whose name matches and otherwise appends a new one. SetSourceSeverityLevel takes the offset back
 * off to find the entry by index. Enumeration yields the first list and then the second, and the
 * XML methods write and read the lists in that same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Intel.SBA.ServiceManager.Common
{
    internal class RegisteredApplications : IXmlSerializable, IEnumerable<RegisteredApplication>
    {
        private const int _sbaSourcesIdOffset = 0;
        /// <summary>
        /// Ids below 1024 index _sbaSources and ids from 1024 up index _thirdPartySources.
        /// </summary>
        private const int _thirdPartySourcesIdOffset = 1024;

        private List<RegisteredApplication> _sbaSources;
        private List<RegisteredApplication> _thirdPartySources;

        public enum SourceType
        {
            SmallBusinessAdvantage,
            ThirdParty
        }

        public RegisteredApplications()
        {
            _sbaSources = new List<RegisteredApplication>();
            _thirdPartySources = new List<RegisteredApplication>();
        }

        public bool AddSource(SourceType type, string name, out int id)
        {
            List<RegisteredApplication> source;
            int offset;
            switch (type)
            {
                case SourceType.SmallBusinessAdvantage:
                    source = _sbaSources;
                    offset = _sbaSourcesIdOffset;
                    break;
                case SourceType.ThirdParty:
                    source = _thirdPartySources;
                    offset = _thirdPartySourcesIdOffset;
                    break;
                default:
                    throw new ArgumentException();
            }

            // The match uses string.Equals, so it is case-sensitive. A repeat registration returns
            // false with the existing id instead of adding a duplicate.
            RegisteredApplication app = source.Find(src => src.SourceName.Equals(name));
            if (app != null)
            {
                id = app.SourceId;
                return false;
            }

            // The id is the list count plus the offset, so id minus offset equals the list index
            // because entries are only ever appended. For example, a third ThirdParty source gets
            // 2 + 1024 = 1026.
            app = new RegisteredApplication
            {
                SourceId = source.Count + offset,
                SourceName = name,
            };
            source.Add(app);

            id = app.SourceId;
            return true;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Reads past the outer element around this object's content, then reads the two lists
            // in the order WriteXml wrote them.
            reader.ReadStartElement();
            var nodesSerializer = new XmlSerializer(typeof(List<RegisteredApplication>));
            _sbaSources = (List<RegisteredApplication>)nodesSerializer.Deserialize(reader);
            _thirdPartySources = (List<RegisteredApplication>)nodesSerializer.Deserialize(reader);
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var nodesSerializer = new XmlSerializer(typeof(List<RegisteredApplication>));
            nodesSerializer.Serialize(writer, _sbaSources);
            nodesSerializer.Serialize(writer, _thirdPartySources);
        }

        public IEnumerator<RegisteredApplication> GetEnumerator()
        {
            foreach (RegisteredApplication src in _sbaSources)
            {
                yield return src;
            }
            foreach (RegisteredApplication src in _thirdPartySources)
            {
                yield return src;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Copies both lists first, so this enumerator walks a snapshot while the generic one
            // reads the live lists.
            List<RegisteredApplication> all = new List<RegisteredApplication>(_sbaSources);
            all.AddRange(_thirdPartySources);
            return all.GetEnumerator();
        }

        public void SetSourceSeverityLevel(int sourceId, SeverityLevel severityLevel)
        {
            if (sourceId < 0)
            {
                throw new ArgumentException();
            }
            // Id 1026 maps to index 2 of _thirdPartySources, and id 5 maps to index 5 of
            // _sbaSources. An id past the end of a list throws from the list indexer.
            if (sourceId < _thirdPartySourcesIdOffset)
            {
                _sbaSources[sourceId].SourceSeverityLevel = (int) severityLevel;
            }
            else
            {
                _thirdPartySources[sourceId - _thirdPartySourcesIdOffset].SourceSeverityLevel = (int)severityLevel;
            }
        }
    }
}
