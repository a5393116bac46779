/*
 * Loads a signed XML file of software data from the application data folder once per process,
 * using double-checked locking, and marks every loaded entry as an Intel application. Later calls
 * return the same object.
 */
using System;
using Intel.SBA.Common;
using Intel.SBA.Common.Configuration;
using Intel.SBA.SoftwareMonitor.Common;
using Intel.SBA.Utils;

namespace Intel.SBA.SoftwareMonitor.UI.ViewModel
{
    public class IntelSoftwareMonitorData : SoftwareMonitorXmlData
    {
        private static readonly object SynchRoot = new object();
        /// <summary>
        /// The path is fixed at type initialization from the data path plus a non-localized file
        /// name.
        /// </summary>
        protected static string FileName = GlobalApplicationInfo.ApplicationDataPath + LocalizedMessages.GetMessage(NonLocalizedMessagesId.IntelSoftwareMonitorData);
        private static SoftwareMonitorXmlData _softwareMonitorData = null;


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
                            // The signed load runs through LoadOrConfirmUnsigned, passing the
                            // inverse of LoadDefault as the last Load argument.
                            _softwareMonitorData = CertifiedXml.LoadOrConfirmUnsigned(() => 
                                Load(FileName, XmlFileSecurity.Signed, !LoadDefault));

                            // The flag is set here after loading, so its value does not depend on
                            // the file's contents.
                            foreach (SoftwareData sw in _softwareMonitorData.SoftwareData)
                            {
                                sw.IsIntelApp = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            SbaLogger.Instance.Error(ex);
                            // Rethrown, so the caller reports the failed load instead of
                            // reading a null result.
                            throw;
                        }
                    }
                }
            }

            return _softwareMonitorData;
        }
    }
}
