/*
 * Decides whether a message passes, using per-application and per-event-id severity thresholds
 * kept in two dictionaries, and saves both through IXmlSerializable. Each setter adds or
 * overwrites one threshold. DoesMessagePassFilter checks the global threshold, then the
 * application threshold, then the event threshold. Enumerating the filter yields only the
 * application thresholds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using Intel.SBA.Utils;

namespace Intel.SBA.ServiceManager.Common
{
	public class NotificationMessagesFilter : IXmlSerializable, IEnumerable<KeyValuePair<Guid, SeverityLevel>>
	{
		private XmlSerializableDictionary<Guid, SeverityLevel> _sourceFilter;
		private XmlSerializableDictionary<int, SeverityLevel> _eventFilter;

		/// <summary>
		/// GlobalFilter is fixed at None. The setter discards its value, so the assignment in the
		/// constructor has no effect.
		/// </summary>
		public SeverityLevel GlobalFilter
		{
			get { return SeverityLevel.None; }
			set { }
		}

		public NotificationMessagesFilter()
		{
			_sourceFilter = new XmlSerializableDictionary<Guid, SeverityLevel>();
			_eventFilter = new XmlSerializableDictionary<int, SeverityLevel>();
			GlobalFilter = SeverityLevel.None;
		}

		/// <summary>
		/// A message is rejected when its level is at or below any matching threshold, compared by
		/// the enum's underlying values. For example, with a source entry whose value is 2 and no
		/// event entry, a level of 2 fails and a level of 3 passes. Because GlobalFilter is None,
		/// any level at or below None fails before the dictionaries are consulted.
		/// </summary>
		public bool DoesMessagePassFilter(Guid appliactionId, int eventId, SeverityLevel level)
		{
			if (level <= GlobalFilter)
				return false;
			SeverityLevel blockingLevel;
			if (_sourceFilter.TryGetValue(appliactionId, out blockingLevel) && level <= blockingLevel)
				return false;
			if (_eventFilter.TryGetValue(eventId, out blockingLevel) && level <= blockingLevel)
				return false;
			return true;
		}

		public void SetSourceFilter(Guid applicationId, SeverityLevel level)
		{
			_sourceFilter[applicationId] = level;
		}

		/// <summary>
		/// None is returned for an application with no entry, matching the global threshold.
		/// </summary>
		public SeverityLevel GetSourceFilter(Guid applicationId)
		{
			SeverityLevel blockingLevel;
			if (!_sourceFilter.TryGetValue(applicationId, out blockingLevel))
				return SeverityLevel.None;
			return blockingLevel;
		}

		public void SetEventFilter(int eventId, SeverityLevel level)
		{
			_eventFilter[eventId] = level;
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			// The source dictionary is read before the event dictionary, in the same order
			// WriteXml writes them.
			reader.ReadStartElement();
			_sourceFilter.ReadXml(reader);
			_eventFilter.ReadXml(reader);
			reader.ReadEndElement();
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("SourceFilter");
			_sourceFilter.WriteXml(writer);
			writer.WriteEndElement();

			writer.WriteStartElement("EventFilter");
			_eventFilter.WriteXml(writer);
			writer.WriteEndElement();
		}

		public IEnumerator<KeyValuePair<Guid, SeverityLevel>> GetEnumerator()
		{
			return _sourceFilter.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _sourceFilter.GetEnumerator();
		}
	}
}
