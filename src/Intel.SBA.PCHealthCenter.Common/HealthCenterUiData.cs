using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Intel.SBA.Utils;
using Intel.SBA.Common;
using Intel.SBA.Common.Configuration;

namespace Intel.SBA.PCHealthCenter.Common
{
    /// <summary>
    /// Serialized collection of task entries; each HealthCenterTaskData element becomes one item.
    /// </summary>
    [XmlRoot("HealthCenterUiData")]
    public class HealthCenterUiData : XmlFile<HealthCenterUiData>
    {
        #region Members and Properties

        private List<HealthCenterConfigurationItem> _healthCenterTasks;

        [XmlElement("HealthCenterTaskData")]
        public List<HealthCenterConfigurationItem> HealthCenterTasks
        {
            // This exposes the live list with no setter. XmlSerializer fills the collection
            // through the getter, and callers change this shared instance directly.
            get { return _healthCenterTasks; }
        }

        #endregion

        public HealthCenterUiData()
        {
            _healthCenterTasks = new List<HealthCenterConfigurationItem>();
        }
    }
    /// <summary>
    /// Contain default information of TORTERIO Tasks after launching the Application
    /// </summary>
    public class IntelHealthCenterUiData : HealthCenterUiData
    {
        #region Members and Properties

        protected static string FileName
            = GlobalApplicationInfo.ApplicationDataPath
                   + LocalizedMessages.GetMessage(NonLocalizedMessagesId.IntelHealthCenterData);

        private static HealthCenterUiData _healthCenterData;
        //local object to lock
        private static readonly object SynchRoot = new object();

        #endregion

        #region Methods
        /// <summary>
        /// Load the default values.
        /// Locking to protect from two simultaneous calls, ensuring single _healthCenterData.
        /// The instance is checked again after acquiring the lock.
        /// Un-synchronized first check is so that the lock is not acquired after the first time object creation
        /// </summary>
        public static HealthCenterUiData Load()
        {
            // Double-checked lazy load. After the first success, later calls return the cached
            // instance without locking.
            if (_healthCenterData == null)
            {
                lock (SynchRoot)
                {
                    // for a simultaneous call it is possible that _healthCenterData is set to null; 
                    // Check it again after acquiring the lock
                    if (_healthCenterData == null)
                    {
                        try
                        {
                            // On failure the error is logged and the field stays null. Null is
                            // then returned, and the next call tries again.
                            _healthCenterData = CertifiedXml.LoadOrConfirmUnsigned(
                                () => Load(FileName,
                                            XmlFileSecurity.Signed,
                                            !LoadDefault));
                        }
                        catch (Exception ex)
                        {
                            SbaLogger.Instance.Error(ex);
                        }
                    }
                }
            }
            return _healthCenterData;
        }

        #endregion

    }
    /// <summary>
    /// Contain information on non-TORTERIO ISV Tasks and Extended Tasks
    /// </summary>
    public class NonIntelHealthCenterUiData : HealthCenterUiData
    {
        private static readonly object SynchRoot = new object();
        private static HealthCenterUiData _healthCenterData;
        /// <summary>
        /// Clears the cache so the extension files are scanned again on the next load. The reset
        /// and the load happen under the lock.
        /// </summary>
        public static HealthCenterUiData Reload()
        {
            lock (SynchRoot)
            {
                _healthCenterData = null;
                return Load();
            }
        }

        public static HealthCenterUiData Load()
        {
            if (_healthCenterData == null)
            {
                lock (SynchRoot)
                {
                    // for a simultaneous call it is possible that _healthCenterData is set to null; 
                    // Check it again after acquiring the lock
                    if (_healthCenterData == null)
                    {
                        // filled here and set to _healthCenterData only when done, so the unlocked
                        // check above never hands out a list still being filled; stays the
                        // defaults in case the xml file cannot be loaded
                        var loadedData = new HealthCenterUiData();
                        try
                        {
                            var directoryInfo = new DirectoryInfo(GlobalApplicationInfo.ApplicationDataPath);
                            //nothing to load if the folder does not exist
                            if (!directoryInfo.Exists)
                            {
                                return _healthCenterData = loadedData;
                            }

                            // get all NonIntel files
                            FileInfo[] files =
                                directoryInfo.GetFiles(LocalizedMessages.GetMessage(
                                    NonLocalizedMessagesId.HealthCenterData) + "*.xml");

                            // parse each file and add to loadedData
                            foreach (FileInfo file in files)
                            {
                                // The default data file can match the search pattern, so it is
                                // skipped here to avoid loading its tasks twice.
                                if (file.Name != LocalizedMessages.GetMessage(
                                    NonLocalizedMessagesId.IntelHealthCenterData))
                                {
                                    // One bad file is logged and skipped, so the other files still
                                    // load.
                                    try
                                    {
                                        FileInfo info = file;
                                        var healthCenterData = CertifiedXml.LoadOrConfirmUnsigned(
                                            () => Load(info.FullName,
                                                        XmlFileSecurity.Signed,
                                                        !LoadDefault));
                                        List<HealthCenterConfigurationItem> hcTasks =
                                            healthCenterData.HealthCenterTasks;
                                        if (hcTasks != null)
                                        {
                                            loadedData.HealthCenterTasks.AddRange(hcTasks);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        SbaLogger.Instance.Error(ex);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            SbaLogger.Instance.Error(ex);
                        }
                        _healthCenterData = loadedData;
                    }
                }
            }
            return _healthCenterData;
        }

    }

    /// <summary>
    /// Contain order Tasks and default recommendation state of NonIntel, ISV and Intel Tasks
    /// </summary>
    [XmlRoot("HealthCenterOrderAndDefaultData")]
    public class HealthCenterOrderAndDefaultData : XmlFile<HealthCenterOrderAndDefaultData>
    {
        #region Memebers

        protected static string OrderAndDefaultDataFileName
                   = GlobalApplicationInfo.ApplicationDataPath
                   + LocalizedMessages.GetMessage(NonLocalizedMessagesId.HealthCenterOrderAndDefaultRecommendedData);

        private static HealthCenterOrderAndDefaultData _healthCeneterOrderAndDefaultData;
        private List<HealthCenterTaskPriorityAndIsRecommended> _taskPrioritiesAndIsRecommended;
        #endregion

        #region Constructor
        public HealthCenterOrderAndDefaultData()
        {
            _taskPrioritiesAndIsRecommended = new List<HealthCenterTaskPriorityAndIsRecommended>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Load task data
        /// </summary>
        /// <returns>Task data</returns>
        public static HealthCenterOrderAndDefaultData Load()
        {
            // This has no lock, so concurrent first calls may each load the file; the last
            // assignment wins.
            if (_healthCeneterOrderAndDefaultData == null)
            {
                try
                {
                    // loaded without security; empty data is used if the file cannot be read
                    _healthCeneterOrderAndDefaultData = Load(OrderAndDefaultDataFileName,
                                                             XmlFileSecurity.None);
                }
                catch
                {
                    _healthCeneterOrderAndDefaultData = new HealthCenterOrderAndDefaultData();
                }
            }
            return _healthCeneterOrderAndDefaultData;
        }
        #endregion

        #region Properties

        [XmlElement("TaskPriorityAndIsRecommended")]
        public List<HealthCenterTaskPriorityAndIsRecommended> TaskPrioritiesAndIsRecommended
        {
            get
            {
                // The getter sorts the list by Priority, in place, on every access, so callers
                // always iterate in ascending priority.
                _taskPrioritiesAndIsRecommended.Sort();
                return _taskPrioritiesAndIsRecommended;
            }
        }
        #endregion
    }

    /// <summary>
    /// The ordering Data Object
    /// </summary>
    public class HealthCenterTaskPriorityAndIsRecommended : IComparable
    {
        #region Properties

        [XmlElement("TaskGUID")]
        public Guid TaskGuid { get; set; }

        public int Priority { get; set; }

        public bool IsRecommended { get; set; }

        #endregion

        #region IComparable

        /// <summary>
        /// A null argument sorts before this; an argument of another type throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return 0;
            }
            if (ReferenceEquals(null, obj))
            {
                return 1;
            }
            var other = (HealthCenterTaskPriorityAndIsRecommended)obj;
            return Priority.CompareTo(other.Priority);
        }

        #endregion

        #region Override

        /// <summary>
        /// Equality and the hash use only Priority, so two entries for different tasks with the
        /// same priority count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(HealthCenterTaskPriorityAndIsRecommended))
            {
                return false;
            }
            return Equals((HealthCenterTaskPriorityAndIsRecommended)obj);
        }

        public bool Equals(HealthCenterTaskPriorityAndIsRecommended other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return other.Priority == Priority;
        }

        public override int GetHashCode()
        {
            return Priority;
        }

        #endregion

        #region Public Static

        /// <summary>
        /// A null on the left is less than anything; a null on the right goes to CompareTo, which
        /// returns 1.
        /// </summary>
        public static int Compare(HealthCenterTaskPriorityAndIsRecommended left, HealthCenterTaskPriorityAndIsRecommended right)
        {
            // if both are null, true
            if (ReferenceEquals(left, right))
            {
                return 0;
            }

            // if both not null, check CompareTo
            if (ReferenceEquals(left, null))
            {
                return -1;
            }
            return left.CompareTo(right);
        }

        public static bool operator ==(HealthCenterTaskPriorityAndIsRecommended left, HealthCenterTaskPriorityAndIsRecommended right)
        {
            return Compare(left, right) == 0;
        }

        public static bool operator !=(HealthCenterTaskPriorityAndIsRecommended left, HealthCenterTaskPriorityAndIsRecommended right)
        {
            return !(left == right);
        }

        public static bool operator <(HealthCenterTaskPriorityAndIsRecommended left, HealthCenterTaskPriorityAndIsRecommended right)
        {
            return Compare(left, right) < 0;
        }

        public static bool operator >(HealthCenterTaskPriorityAndIsRecommended left, HealthCenterTaskPriorityAndIsRecommended right)
        {
            return Compare(left, right) > 0;
        }

        #endregion
    }
}
