/*
 * Persists a list of SbaMessage items as XML in a file under the application data path. Load goes
 * through the XmlFile base with DPAPI file security and a logger.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Intel.SBA.Common;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Utils;

namespace Intel.SBA.ServiceManager.Common
{
	[XmlRoot("SbaMessagesData")]
	public class SbaMessagesData : XmlFile<SbaMessagesData>
	{
		protected static string FileName = GlobalApplicationInfo.ApplicationDataPath + LocalizedMessages.GetMessage(NonLocalizedMessagesId.IntelSbaMessagesData);
		private List<SbaMessage> _sbaMessages;

		[XmlElement("SbaMessage")]
		public List<SbaMessage> SbaMessages { get { return _sbaMessages; } }

		public static SbaMessagesData Load(ILogger logger)
		{
			return LoadOrClear(FileName, XmlFileSecurity.DpApi, logger);
		}

		public SbaMessagesData()
		{
			// SbaMessages has no setter, so XmlSerializer adds the items it reads to this list,
			// which must therefore exist first.
			_sbaMessages = new List<SbaMessage>();
		}
	}
}
