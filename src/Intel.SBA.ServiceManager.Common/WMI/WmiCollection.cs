using System;
using System.Collections;
using System.Collections.Generic;
using System.Management;

namespace Intel.SBA.ServiceManager.Common.WMI
{
	/// <summary>
	/// The WMI instances a wrapper's GetInstances found, each handed out as its wrapper T. Count
	/// runs the enumeration; the instances can be enumerated again afterwards.
	/// </summary>
	public abstract class WmiCollection<T> : ICollection
	{
		private readonly ManagementObjectCollection _instances;
		private readonly Func<ManagementBaseObject, T> _wrap;

		protected WmiCollection(ManagementObjectCollection instances, Func<ManagementBaseObject, T> wrap)
		{
			_instances = instances;
			_wrap = wrap;
		}

		public int Count
		{
			get { return _instances.Count; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return this; }
		}

		public void CopyTo(Array array, int index)
		{
			foreach (var item in this)
			{
				array.SetValue(item, index++);
			}
		}

		public IEnumerator<T> GetEnumerator()
		{
			foreach (ManagementBaseObject instance in _instances)
			{
				yield return _wrap(instance);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
