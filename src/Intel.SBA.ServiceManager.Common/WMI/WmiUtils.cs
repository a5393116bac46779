using System;
using System.Management;
using Intel.SBA.Common;

namespace Intel.SBA.ServiceManager.Common.WMI
{
	/// <summary>
	/// What the typed WMI wrappers share: their queries and method calls in root\Intel_SBA, and
	/// WMI datetime values.
	/// </summary>
	public static class WmiUtils
	{
		/// <summary>
		/// A WMI (DMTF) datetime string, e.g. 20240131120000.000000+060, as local time. A missing
		/// value gives DateTime.MinValue, which callers read as "never".
		/// </summary>
		public static DateTime ToDateTime(string dmtfDate)
		{
			return dmtfDate == null ? DateTime.MinValue : ManagementDateTimeConverter.ToDateTime(dmtfDate);
		}

		/// <summary>
		/// The instances of className (those meeting condition, a WQL WHERE clause, if given). A null
		/// scope means root\Intel_SBA on this machine.
		/// </summary>
		internal static ManagementObjectCollection GetInstances(ManagementScope scope, string className, string condition)
		{
			using (var searcher = new ManagementObjectSearcher(scope ?? new ManagementScope(WmiRoot.WmiNamespace), new SelectQuery(className, condition)))
			{
				return searcher.Get();
			}
		}

		/// <summary>
		/// Calls the static method methodName of className with the named in-parameters and gives back
		/// its out-parameters, ReturnValue among them. A null scope means root\Intel_SBA.
		/// </summary>
		internal static ManagementBaseObject InvokeMethod(ManagementScope scope, string className, string methodName, params (string Name, object Value)[] inParameters)
		{
			using (var wmiClass = new ManagementClass(scope ?? new ManagementScope(WmiRoot.WmiNamespace), new ManagementPath(className), null))
			{
				var inParams = wmiClass.GetMethodParameters(methodName);
				foreach (var parameter in inParameters)
				{
					inParams[parameter.Name] = parameter.Value;
				}
				return wmiClass.InvokeMethod(methodName, inParams, null);
			}
		}

		/// <summary>
		/// The status a WMI method returned (its ReturnValue).
		/// </summary>
		internal static uint ReturnValue(ManagementBaseObject outParams)
		{
			return Convert.ToUInt32(outParams["ReturnValue"]);
		}
	}
}
