/*
 * Builds the list of software shown to the user by merging the monitored list with entries from
 * two XML catalogues and a caller-supplied ISV list, then ordering the result from a priority
 * file. GetAllSoftwares first walks the first catalogue; it refreshes the Guid and state of
 * entries already monitored, and it collects new entries only when platform, service or registry
 * checks say they apply. It then walks the second catalogue joined with the ISV data and collects
 * entries whose process or service reports NotDetected. The collected entries are appended in one
 * step, RearrangeOrderOfApps moves priority entries to the front, and the combined count is capped
 * at 128.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.SoftwareMonitor.Common;
using Intel.SBA.Utils;
using Intel.SBA.Common;

namespace Intel.SBA.SoftwareMonitor.UI.ViewModel
{
    class SoftwareMonitorCommonViewModel
    {
        /// <summary>
        /// Upper bound on the merged list. The loops stop when the monitored entries plus the
        /// collected ones reach it exactly, and a monitored list already at or above it is returned
        /// without merging.
        /// </summary>
        private const ushort MaxSupportedSwToShow = 128;
        /// <summary>
        /// xmlSucceeded becomes false only when loading either catalogue throws. An exception
        /// during merging is logged and leaves it true, and the list is returned with whatever
        /// in-place updates were made before the failure.
        /// </summary>
        public static List<Software> GetAllSoftwares(List<Software> monitoredSw, List<SoftwareData> isvSw, out bool xmlSucceeded)
        {
            xmlSucceeded = true;
            // A null monitored list becomes an empty one. Otherwise the caller's own list object
            // is used, so the Guid and State changes below and the final AddRange are visible to
            // the caller.
            var softwares = monitoredSw ?? new List<Software>();
            var updatedSoftwares = new List<Software>();
            // Early exit: with 128 or more monitored entries the list comes back unmerged and
            // unordered, and xmlSucceeded stays true.
            if (softwares.Count >= MaxSupportedSwToShow)
            {
                return softwares;
            }
            SoftwareMonitorXmlData softwareMonitorIntelData;
            SoftwareMonitorXmlData softwareMonitorOtherData;
            // Both catalogues must load before any merging starts. If either throws, the monitored
            // list is returned exactly as given.
            try
            {
                softwareMonitorIntelData = IntelSoftwareMonitorData.Load();
                softwareMonitorOtherData = NonIntelSoftwareMonitorData.Load();
            }
            catch (Exception e)
            {
                SbaLogger.Instance.Error(e);
                xmlSucceeded = false;
                return softwares;
            }

            try
            {
                // update the state of the Apps that are currently being monitored from XML file
                foreach (var applicationData in softwareMonitorIntelData.SoftwareData)
                {
                    // The cap counts the monitored list together with the entries collected for
                    // addition, so the final list does not exceed it.
                    if (softwares.Count + updatedSoftwares.Count == MaxSupportedSwToShow)
                    {
                        SbaLogger.Instance.SupportInfo(MessagesId.ResultLimitReachedFor);
                        // The support message is logged once, and the remaining catalogue entries
                        // are skipped.
                        break;
                    }
                    // Candidate built from the catalogue entry. It starts as Unknown and
                    // unselected, and it is added only when one of the branches below decides that
                    // it applies.
                    var sw = new Software
                    {
                        ExecutableName = applicationData.ExecutableName,
                        ApplicationName = applicationData.ApplicationName,
                        Guid = applicationData.Guid,
                        Type = applicationData.ExecutableType,
                        State = SoftwareState.Unknown,
                        IsSelected = false
                    };

                    // File History is handled only when the version value is Windows8. On any
                    // other version it is neither added nor used to update an existing entry.
                    if (sw.ExecutableName == "fhsvc")
                    {
                        if (WindowsVersion.Version == Intel.SBA.Utils.Version.Windows8)
                        {
                            // Check for File History in WIn8.1
                            var fileHistory =
                                softwares.Find(software => software.ExecutableName == "fhsvc");
                            // Matched by executable name here, while the later branches match by
                            // application name. An existing entry only takes the catalogue Guid
                            // and keeps its state.
                            if (fileHistory != null)
                            {
                                fileHistory.Guid = sw.Guid;
                            }
                            else
                            {
                                updatedSoftwares.Add(sw);
                            }
                        }
                    }
                    else if (sw.ExecutableName == "WinDefend" && WindowsVersion.Version == Intel.SBA.Utils.Version.Windows8)
                    {
                        // Windows Defender is not added in 8.1
                        var serviceState = SoftwareMonitorUtils.GetServiceState(sw.ExecutableName);
                        // The entry is added or updated only when the service query returns
                        // something other than UnInstalled. On versions other than Windows8,
                        // WinDefend skips this branch and goes to the registry check below like
                        // any other entry.
                        if (serviceState != SoftwareState.UnInstalled)
                        {
                            var defenderInUpdate =
                                softwares.Find(software => software.ExecutableName == sw.ExecutableName);
                            if (defenderInUpdate != null)
                            {
                                defenderInUpdate.Guid = sw.Guid;
                            }
                            else
                            {
                                updatedSoftwares.Add(sw);
                            }

                        }
                    }
                    // when process/service not available in machine, but required regkey is present 
                    // (ex: externaldrive16 when no external drive is connected, or sync share, when no folders are shared)
                    // then this software will be added to software Updated list (work as connected apps)
                    else if (Conditions.FindServiceRegistry(applicationData.InstallationRegistryKey, applicationData.InstallationRegistryValue))
                    {
                        // Registry value present: an entry already monitored under the same
                        // application name takes the catalogue Guid. Otherwise the candidate is
                        // collected even though no process or service may be running.
                        var softwarePresentInUpdate = softwares.Find((Software tmpSw) =>
                        {
                            return (tmpSw != null && tmpSw.ApplicationName == sw.ApplicationName);
                        });
                        if (softwarePresentInUpdate == null)
                        {
                            updatedSoftwares.Add(sw);
                        }   
                        else
                        {
                            softwarePresentInUpdate.Guid = sw.Guid;
                        }
                    }
                    else
                    {
                        // No special case matched and no registry value was found. A monitored
                        // entry with the same application name is marked NotMonitoredYet and takes
                        // the catalogue Guid, and an unmatched entry is not added.
                        var softwareInUpdate = softwares.Find((Software tmpSw) =>
                        {
                            return (tmpSw != null && tmpSw.ApplicationName == sw.ApplicationName);
                        });
                        if (softwareInUpdate != null)
                        {
                            softwareInUpdate.State = SoftwareState.NotMonitoredYet;
                            softwareInUpdate.Guid = sw.Guid;
                        }
                    }
                }

                // Join intel and Non Intel software
                // A copy, so the ISV entries are not appended to the cached XML data's own list.
                List<SoftwareData> otherSoftwareData = new List<SoftwareData>(softwareMonitorOtherData.SoftwareData);
                // ISV entries are placed after the second catalogue's entries, so they are the
                // first to be dropped when the cap is reached. A null isvSw throws here and is
                // caught below, and in that case nothing collected from the first catalogue is
                // appended.
                otherSoftwareData.AddRange(isvSw);
                foreach (var applicationData in otherSoftwareData)
                {
                    // The cap again counts the monitored list and the entries collected for
                    // addition.
                    if (softwares.Count + updatedSoftwares.Count == MaxSupportedSwToShow)
                    {
                        // Unlike the first loop, no support message is logged when the cap is hit
                        // here.
                        break;
                    }
                    // The match is made against the monitored entries only, not the ones collected
                    // so far. An entry that is already monitored just receives the new Guid.
                    var softwareInUpdate = softwares.Find((Software tmpSw) =>
                    {
                        return (tmpSw != null && tmpSw.ApplicationName == applicationData.ApplicationName);
                    });
                    if (softwareInUpdate == null)
                    {
                        // Types other than Process and Service keep the Unknown state, so the
                        // NotDetected test below never adds them.
                        var state = SoftwareState.Unknown;
                        if (applicationData.ExecutableType == SoftwareType.Process)
                        {
                            state = SoftwareMonitorUtils.GetProcessState(applicationData.ExecutableName);
                        }
                        else if (applicationData.ExecutableType == SoftwareType.Service)
                        {
                            state = SoftwareMonitorUtils.GetServiceState(applicationData.ExecutableName);
                        }

                        // Only entries whose lookup returns NotDetected are collected. They are
                        // stored as Unknown rather than with the looked-up state.
                        if (state == SoftwareState.NotDetected)
                        {
                            var sw = new Software
                            {
                                ExecutableName = applicationData.ExecutableName,
                                ApplicationName = applicationData.ApplicationName,
                                Guid = applicationData.Guid,
                                Type = applicationData.ExecutableType,
                                State = SoftwareState.Unknown,
                                IsSelected = false
                            };
                            updatedSoftwares.Add(sw);
                        }
                    }
                    else
                    {
                        softwareInUpdate.Guid = applicationData.Guid;
                    }

                }
                // The collected entries are appended only after both loops, so every Find above
                // searched the monitored entries alone.
                softwares.AddRange(updatedSoftwares);
                // Reordering returns a new list object unless it fails, so on success the returned
                // list is not the caller's list.
                softwares = RearrangeOrderOfApps(softwares);
            }
            catch (Exception e)
            {
                SbaLogger.Instance.Error(e);
            }

            return softwares;
        }
        
        /// <summary>
        /// This method to re arrange the software order based on priority list
        /// </summary>
        /// <param name="software"></param>
        /// <returns></returns>
        private static List<Software> RearrangeOrderOfApps(List<Software> software)
        {
            // Two passes. The first adds priority entries in the order file's sequence, matched by
            // Guid, each Guid at most once. The second adds the remaining inputs in their original
            // order, skipping any whose application name is already placed. Example: input A, B, C
            // with priority C, A gives C, A, B.
            List<Software> orderedSoftwares = new List<Software>();
            try
            {
                SoftwareMonitorOrderAndDefaultData order = SoftwareMonitorOrderAndDefaultData.Load();
                // A missing or empty priority list skips the first pass, and only the name-based
                // pass runs.
                if (order.SoftwarePriorityAndDefaultToMonitor != null && order.SoftwarePriorityAndDefaultToMonitor.Count > 0)
                {
                    foreach (var softwarePriority in order.SoftwarePriorityAndDefaultToMonitor)
                    {
                        // Find returns only the first input with this Guid, so a second input
                        // sharing the Guid is left for the name-based pass.
                        Software sw = software.Find((Software tmpSw) =>
                            {
                                return (tmpSw != null && tmpSw.Guid == softwarePriority.ApplicationGUID);
                            });
                        if (sw != null)
                        {
                            if (!orderedSoftwares.Exists((Software tmpSw) =>
                            {
                                return (tmpSw != null && tmpSw.Guid == sw.Guid);
                            }))
                            {
                                orderedSoftwares.Add(sw);
                            }
                        }
                    }
                }


                foreach (Software sw in software)
                {
                    // The name comparison also drops any later input whose application name equals
                    // one already placed, even if its Guid differs.
                    if (!orderedSoftwares.Exists((Software tmpSw) =>
                    {
                        return (tmpSw != null && tmpSw.ApplicationName == sw.ApplicationName);
                    }))
                    {
                        orderedSoftwares.Add(sw);
                    }
                }
            }
            catch (Exception e)
            {
                // If the order file fails to load or either pass throws, the input list is
                // returned in its original order.
                orderedSoftwares = software;
                SbaLogger.Instance.Error(e);
            }
            return orderedSoftwares;
        }

        /// <summary>
        /// Returns a new Software object on every read: a preselected, recommended File History
        /// service entry with an empty Guid.
        /// </summary>
        public static Software FileHistory
        {
            get
            {
                return new Software
                {
                    ApplicationName = "MS File History",
                    ExecutableName = "fhsvc",
                    IsSelected = true,
                    Guid = Guid.Empty,
                    IsTaskRecommended = true,
                    Type = SoftwareType.Service
                };
            }
        }
    }
}
