/*
 * Listens for SBA_MessageEvent WMI events in root\Intel_SBA and turns each one into an SbaMessage
 * raised through EventArrived. The query can be limited to one application id. The constructor
 * builds the query and wires the handler. Start begins delivery, Stop ends it and swallows any
 * error, and Dispose releases the watcher. EventArrived needs a subscriber before Start, because
 * the handler invokes it directly.
 */
using System;
using System.Globalization;
using System.Management;
using Intel.SBA.ServiceManager.Common.WMI;
using Intel.SBA.Utils;

namespace Intel.SBA.ServiceManager.Common
{
	public sealed class MessageEventWatcherImpl : IDisposable
	{
		private readonly ManagementEventWatcher _watcher;

		public event MessageEventArrivedEventHandler EventArrived;

		public MessageEventWatcherImpl()
			: this(null)
		{
		}

		public MessageEventWatcherImpl(string appId)
		{
			if (string.IsNullOrEmpty(appId))
			{
				_watcher = new ManagementEventWatcher(@"root\Intel_SBA", "SELECT * FROM SBA_MessageEvent");
			}
			else
			{
				// The id is placed inside single quotes in the WHERE clause, so only events whose
				// ApplicationId equals that text are delivered.
				var ephemeralCriteria = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM SBA_MessageEvent WHERE ApplicationId = '{0}'", appId);
				_watcher = new ManagementEventWatcher(@"root\Intel_SBA", ephemeralCriteria);
			}
			_watcher.EventArrived += WatcherEventArrived;
		}

		public void Start()
		{
			_watcher.Start();
		}

		public void Stop()
		{
			try
			{
				_watcher.Stop();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The casts expect ApplicationId and Timestamp as strings and the ids and severities as
		/// ints, and ApplicationId must be GUID text; otherwise the cast or the Guid constructor
		/// throws.
		/// </summary>
		private void WatcherEventArrived(object sender, EventArrivedEventArgs e)
		{
			var message = new SbaMessage
			{
				ApplicationId = new Guid((string)e.NewEvent["ApplicationId"]),
				ApplicationName = (string)e.NewEvent["ApplicationName"],
				EventId = (int)e.NewEvent["EventId"],
				EventTitle = (string)e.NewEvent["EventTitle"],
				Message = (string)e.NewEvent["Message"],
				EventSeverityLevel = (SeverityLevel)((int)e.NewEvent["EventSeverityLevel"]),
				ApplicationSeverityLevel = (SeverityLevel)((int)e.NewEvent["ApplicationSeverityLevel"]),
				Timestamp = WmiUtils.ToDateTime((string)e.NewEvent["Timestamp"])
			};

			EventArrived(message);
		}

		public void Dispose()
		{
			if (_watcher != null)
			{
				_watcher.Dispose();
			}
		}
	}
}
