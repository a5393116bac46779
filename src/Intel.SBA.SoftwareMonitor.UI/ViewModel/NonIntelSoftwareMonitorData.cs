/*
 * Merges software data from every XML file in the application data folder whose name starts with a
 * configured prefix into one cached object. Load builds the cache once under double-checked
 * locking, and Reload clears it and loads again so added or changed files are picked up. Each file
 * goes through the signed-or-confirm load, and a file that fails is logged and skipped while the
 * others still load.
 */
using System;
using System.Collections.Generic;
using Intel.SBA.Common;
using Intel.SBA.Common.Configuration;
using Intel.SBA.SoftwareMonitor.Common;
using System.IO;
using Intel.SBA.Utils;
using System.Xml.Serialization;

namespace Intel.SBA.SoftwareMonitor.UI.ViewModel
{
    public class NonIntelSoftwareMonitorData : SoftwareMonitorXmlData
    {
        static readonly object SynchRoot = new object();
        private static SoftwareMonitorXmlData _softwareMonitorData = null;

        public static SoftwareMonitorXmlData Reload()
        {
            // Clearing the field makes the following Load rebuild from disk.
            _softwareMonitorData = null;

            return Load();
        }
        public static SoftwareMonitorXmlData Load()
        {
            if (_softwareMonitorData == null)
            {
                lock (SynchRoot)
                {
                    if (_softwareMonitorData == null)
                    {
                        try
                        {
                            // The empty object is cached before scanning, so a missing folder or a
                            // failed listing still yields an empty result. Later Load calls return
                            // that result until Reload.
                            _softwareMonitorData = new SoftwareMonitorXmlData();
                            DirectoryInfo directory = new DirectoryInfo(GlobalApplicationInfo.ApplicationDataPath);
                            if (directory.Exists)
                            {
                                FileInfo[] files = directory.GetFiles(LocalizedMessages.GetMessage(NonLocalizedMessagesId.SoftwareMonitorData)+ "*.xml");
                                foreach (FileInfo fileInfo in files)
                                {
                                    // The IntelSoftwareMonitorData file is skipped here even if it matches the
                                    // search pattern, so its entries are not loaded twice.
                                    if (fileInfo.Name != LocalizedMessages.GetMessage(NonLocalizedMessagesId.IntelSoftwareMonitorData))
                                    {
                                        try
                                        {
                                            // Copied to a local so the lambda captures this
                                            // iteration's file.
                                            FileInfo info = fileInfo;
                                            SoftwareMonitorXmlData data = CertifiedXml.LoadOrConfirmUnsigned(() =>
                                                Load(info.FullName, XmlFileSecurity.Signed, !LoadDefault));

                                            List<SoftwareData> monitoredSw = data.SoftwareData;
                                            // Files without entries add nothing, and entries from
                                            // all files are appended in listing order with
                                            // duplicates kept.
                                            if (monitoredSw != null)
                                            {
                                                _softwareMonitorData.SoftwareData.AddRange(monitoredSw);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            SbaLogger.Instance.Error(ex);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            SbaLogger.Instance.Error(ex);
                        }
                    }
                }
            }

            return _softwareMonitorData;
        }
    }
}
