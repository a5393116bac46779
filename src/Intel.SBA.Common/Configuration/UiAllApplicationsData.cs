/*
 * Collects the application entries shown by the UI from XML files in the application data
 * directory, and carries a serializable, sorted priority list. AllApplications is built lazily: it
 * reads a base file, chosen from a CW-suffixed name with a fallback to a plain name, then appends
 * every entry from NonIntelApps. NonIntelApps scans the remaining matching files through
 * CertifiedXml, and AllNonIntelApps runs the same scan without that wrapper. Each list is cached
 * in its field on first access, and ReloadAllApplications clears only the combined one. The remove
 * and update methods edit the cached AllApplications list in place, loading it first if needed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Intel.SBA.Common.Contracts;
using Intel.SBA.Utils;

namespace Intel.SBA.Common.Configuration
{
    /// <summary>
    /// Only ApplicationsPriority is mapped to XML; the other public collections carry XmlIgnore,
    /// and the static members are not part of the serialized instance.
    /// </summary>
    [XmlRoot("UiApplicationsOrderData")]
    public class UiAllApplicationsData : XmlFile<UiAllApplicationsData>
    {
        /// <summary>
        /// Evaluated once when the type is first used; plain concatenation adds no path separator
        /// between the data path and the file name.
        /// </summary>
        protected static string FileName = GlobalApplicationInfo.ApplicationDataPath + LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsOrderData);

        /// <summary>
        /// Created by the constructor and never null; the other three lists start null, and null
        /// means that list has not been built yet.
        /// </summary>
        private List<ApplicationPriority> _applicationsPriority;
        private List<ApplicationModelBase> _allApplications;
        private List<ApplicationModelBase> _nonIntelApps;
        private List<ApplicationModelBase> _allNonIntelApps;

        /// <summary>
        /// If true, loads default application.xml file if no application.xml file was found in %ProgramData% directory.
        /// Default value is false;
        /// </summary>
        public static bool LoadDefaultFile { get; set; }

        /// <summary>
        /// Any exception from Load is swallowed and replaced by a new instance with an empty
        /// priority list, so callers always get an object back.
        /// </summary>
        public static UiAllApplicationsData LoadOrder()
        {
            try
            {
                return Load(FileName, XmlFileSecurity.None);
            }
            catch (Exception)
            {
                return new UiAllApplicationsData();
            }
        }

        /// <summary>
        /// Gets a collection of priority applications and their clean command lines 
        ///     (for each manual and silent clean operation).
        /// </summary>
        [XmlElement("ApplicationPriority")]
        public List<ApplicationPriority> ApplicationsPriority
        {
            get
            {
                // Sorts the backing list in place with ApplicationPriority's default comparison on
                // every read, so each caller receives the same list instance, reordered.
                _applicationsPriority.Sort();
                return _applicationsPriority;
            }
        }

        /// <summary>
        /// Reload applications collection
        /// </summary>
        public void ReloadAllApplications()
        {
            // Only the combined list is dropped; _nonIntelApps stays cached, so the next build
            // reuses the non-Intel entries from the first scan instead of rescanning the
            // directory.
            _allApplications = null;
        }

        /// <summary>
        /// Gets a collection of applications.
        /// </summary>
        [XmlIgnore]
        public List<ApplicationModelBase> AllApplications
        {
            get
            {
                try
                {
                    if (_allApplications == null)
                    {
                        // The list is assigned before any loading, so a missing directory or an
                        // exception caught below leaves it cached as empty or partly filled, and
                        // later reads return that until ReloadAllApplications is called.
                        _allApplications = new List<ApplicationModelBase>();
                        DirectoryInfo dataRootInfo = new DirectoryInfo(GlobalApplicationInfo.ApplicationDataPath);
                        if (!dataRootInfo.Exists)
                        {
                            // no files found
                            return _allApplications;
                        }

                        UiApplicationsData baseUiApplicationsData = null;

                        // load collection of applications from the signed certified xml file
                        if (File.Exists(GlobalApplicationInfo.ApplicationDataPath + LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + LocalizedMessages.GetMessage(NonLocalizedMessagesId.Cw) + "CW.xml"))
                        {
                            // With P the UiApplicationsData message and C the Cw message, the
                            // preferred base file is P+C+"CW.xml"; it is read only if it exists.
                            baseUiApplicationsData = CertifiedXml.LoadOrConfirmUnsigned(() => UiApplicationsData.Load(GlobalApplicationInfo.ApplicationDataPath + LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + LocalizedMessages.GetMessage(NonLocalizedMessagesId.Cw) + "CW.xml", XmlFileSecurity.Signed));
                        }
                        
                        // in case if there is no signed certified file or error occured during reading from the file,
                        // or there were no applications found in the file,
                        // reading will commense from the signed file.
                        if (baseUiApplicationsData == null || baseUiApplicationsData.FileLoadStatus != ConfigurationFileLoadStatus.OK || baseUiApplicationsData.Applications == null
                            || baseUiApplicationsData.Applications.Count == 0)
                        {
                            // Falls back to P+C+".xml" with no existence check; if this load
                            // throws, the outer catch logs it and the cached list stays empty,
                            // without any non-Intel entries.
                            baseUiApplicationsData = CertifiedXml.LoadOrConfirmUnsigned(() => UiApplicationsData.Load(GlobalApplicationInfo.ApplicationDataPath + LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + LocalizedMessages.GetMessage(NonLocalizedMessagesId.Cw) + ".xml", XmlFileSecurity.Signed));
                        }
                        
                        if (baseUiApplicationsData.Applications != null && baseUiApplicationsData.Applications.Count > 0)
                        {
                            bool pchApplicationFound = false;
                            // Stops at the first entry whose Guid equals PcHealthGuid and
                            // overwrites its name with PcHealthAppName; later entries with the
                            // same Guid keep their names.
                            for (int i = 0; i < baseUiApplicationsData.Applications.Count && !pchApplicationFound; i++)
                            {
                                if (baseUiApplicationsData.Applications[i].Guid == GlobalApplicationInfo.PcHealthGuid)
                                {
                                    baseUiApplicationsData.Applications[i].ApplicationName = GlobalApplicationInfo.PcHealthAppName;
                                    pchApplicationFound = true;
                                }
                            }

                            _allApplications.AddRange(baseUiApplicationsData.Applications);
                        }
                        // Base entries come first, then non-Intel ones; this runs even when the
                        // base file gave nothing. AddRange copies references, so removing from
                        // this list leaves _nonIntelApps intact, while renames affect both.
                        _allApplications.AddRange(NonIntelApps);
                    }
                }
                catch (Exception ex)
                {
                    SbaLogger.Instance.Error(ex);
                    return _allApplications;
                }

                return _allApplications;
            }
        }

        /// <summary>
        /// Collection of non-Intel applications
        /// </summary>
        [XmlIgnore]
        public List<ApplicationModelBase> NonIntelApps
        {
            get
            {
                if (_nonIntelApps == null)
                {

                    _nonIntelApps = new List<ApplicationModelBase>();
                    var dir = new DirectoryInfo(GlobalApplicationInfo.ApplicationDataPath);
                    if (!dir.Exists)
                    {
                        // no files found
                        return _nonIntelApps;
                    }
                    var files = dir.GetFiles(LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + "*.xml" ).ToList();
                    // Every file that matches the prefix pattern is loaded except the two named
                    // ones built from the Wx message and the two base files built from the Cw
                    // message, which AllApplications loads itself.
                    foreach (var fileInfo in files.Where(fileInfo => fileInfo.Name != LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + LocalizedMessages.GetMessage(NonLocalizedMessagesId.Wx) + ".xml" && fileInfo.Name != LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + LocalizedMessages.GetMessage(NonLocalizedMessagesId.Wx) + "CW.xml"
                        && fileInfo.Name != LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + LocalizedMessages.GetMessage(NonLocalizedMessagesId.Cw) + ".xml" && fileInfo.Name != LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + LocalizedMessages.GetMessage(NonLocalizedMessagesId.Cw) + "CW.xml"))
                    {
                        try
                        {
                            // The lambda captures this per-iteration copy, so the deferred load
                            // reads the current file.
                            var fileInfo1 = fileInfo;
                            // The third argument is the negation of the static LoadDefaultFile,
                            // read at scan time; because the result is cached, the flag only
                            // matters if it is set before the first access.
                            UiApplicationsData baseUiApplicationsData = CertifiedXml.LoadOrConfirmUnsigned(() => UiApplicationsData.Load(fileInfo1.FullName, XmlFileSecurity.Signed, !LoadDefaultFile));
                            if (baseUiApplicationsData.Applications != null && baseUiApplicationsData.Applications.Count > 0)
                            {
                                _nonIntelApps.AddRange(baseUiApplicationsData.Applications);
                            }
                        }
                        catch (Exception ex)
                        {
                            SbaLogger.Instance.Error(ex);
                            // A failing file is skipped; the scan goes on with the next one.
                            continue;
                        }
                    }
                }
                return _nonIntelApps;
            }
            private set { _nonIntelApps = value; }
        }

        /// <summary>
        /// Collection of non-Intel applications regardless of signature
        /// </summary>
        [XmlIgnore]
        public List<ApplicationModelBase> AllNonIntelApps
        {
            get
            {
                // Separate cache from NonIntelApps: the same file filter applies, but each file is
                // loaded directly with XmlFileSecurity.None instead of through CertifiedXml with
                // Signed, and these entries never join AllApplications.
                if (_allNonIntelApps == null)
                {
                    _allNonIntelApps = new List<ApplicationModelBase>();
                    var dir = new DirectoryInfo(GlobalApplicationInfo.ApplicationDataPath);
                    if (!dir.Exists)
                    {
                        // no files found
                        return _allNonIntelApps;
                    }
                    var files = dir.GetFiles(LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + "*.xml" ).ToList();
                    foreach (var fileInfo in files.Where(fileInfo => fileInfo.Name != LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + LocalizedMessages.GetMessage(NonLocalizedMessagesId.Wx) + ".xml" && fileInfo.Name != LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + LocalizedMessages.GetMessage(NonLocalizedMessagesId.Wx) + "CW.xml"
                        && fileInfo.Name != LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + LocalizedMessages.GetMessage(NonLocalizedMessagesId.Cw) + ".xml" && fileInfo.Name != LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiApplicationsData) + LocalizedMessages.GetMessage(NonLocalizedMessagesId.Cw) + "CW.xml"))
                    {
                        try
                        {
                            UiApplicationsData baseUiApplicationsData = UiApplicationsData.Load(fileInfo.FullName, XmlFileSecurity.None, !LoadDefaultFile);
                            if (baseUiApplicationsData.Applications != null && baseUiApplicationsData.Applications.Count > 0)
                            {
                                _allNonIntelApps.AddRange(baseUiApplicationsData.Applications);
                            }
                        }
                        catch (Exception ex)
                        {
                            SbaLogger.Instance.Error(ex);
                            // As in NonIntelApps, a failing file is skipped and the scan goes on.
                            continue;
                        }
                    }
                }
                return _allNonIntelApps;
            }
            private set { _allNonIntelApps = value; }
        }

        /// <summary>
        /// Remove an application from our collection by its name
        /// </summary>
        /// <param name="applicationName">Application to remove from our collection</param>
        public void RemoveIfExistFromAllApplications(string applicationName)
        {
            // Removes every entry, not just the first, whose name equals applicationName after
            // both pass through ToLowerReplaceCopyrights; null entries are skipped.
            AllApplications.RemoveAll(application => application != null && application.ApplicationName.ToLowerReplaceCopyrights() == applicationName.ToLowerReplaceCopyrights());
        }
        
        /// <summary>
        /// Remove an application from our collection by its guid
        /// </summary>
        /// <param name="guid">Application to remove from our collection</param>
        public void RemoveIfExistFromAllApplications(Guid guid)
        {
            // Removes every non-null entry with an equal Guid; nothing happens when none matches.
            AllApplications.RemoveAll(application => application != null && application.Guid == guid);
        }

        /// <summary>
        /// Updates the existing application info or adds a new one.
        /// </summary>
        /// <param name="application">Application.</param>
        public void UpdateAllApplications(ApplicationModelBase application)
        {
            // Adds the application when no entry has the same Guid, which includes a null
            // application, since the predicate is then false for all. Otherwise it renames the
            // matching entry only if no entry at all has an equal normalized name. Example: with
            // {G1, "Foo"} present, {G1, "Bar"} renames G1 to "Bar", {G1, "foo"} changes nothing,
            // and {G2, "X"} is appended.
            if (!AllApplications.Exists(app => app != null && application != null && app.Guid == application.Guid))
            {
                AllApplications.Add(application);
            }
            else if (!AllApplications.Exists(app => app != null && application != null && app.ApplicationName.ToLowerReplaceCopyrights() == application.ApplicationName.ToLowerReplaceCopyrights()))
            {
                // Find cannot return null here because the first check proved a Guid match; the
                // rename edits that shared object, including where it also sits in _nonIntelApps.
                AllApplications.Find(app => app != null && application != null && app.Guid == application.Guid).ApplicationName = application.ApplicationName;
            }
        }

        /// <summary>
        /// ApplicationsPriority has no setter and sorts its field on each read, so the list must
        /// exist from construction; with XmlSerializer, a read-only collection property is filled
        /// by adding to this instance.
        /// </summary>
        public UiAllApplicationsData() { _applicationsPriority = new List<ApplicationPriority>(); }
    }
}
