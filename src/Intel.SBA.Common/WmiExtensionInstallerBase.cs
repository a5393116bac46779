/*
 * Installer for the WMI extension. On uninstall it first deletes the WMI classes named by
 * ManagementEntity attributes in this assembly, then runs the default installer's uninstall. The
 * two stages have separate try blocks, so a failure while deleting classes is printed to the
 * console and still lets the base uninstall run.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Management.Instrumentation;
using System.Reflection;
using System.ServiceProcess;
using System.Management;

namespace Intel.SBA.Common
{
    
    [RunInstaller(true)] // for WMI extension installer communication with WMI server
    public class WmiExtensionInstallerBase : DefaultManagementInstaller
    {
        public override void Uninstall(IDictionary savedState)
        {
            try
            {
                // Each array element is one type's ManagementEntity attribute array, not the type,
                // and types without the attribute are filtered out. GetExecutingAssembly is the
                // assembly containing this code, even when a derived installer calls it.
                var instrumentedTypesWithNamespaces =
                    Assembly.GetExecutingAssembly().GetTypes().Select(t =>
                                                                          t.GetCustomAttributes(
                                                                              typeof (
                                                                                  ManagementEntityAttribute),
                                                                              false)
                        ).Where(s => s.Length > 0)
                        .ToArray();

                foreach (var type in instrumentedTypesWithNamespaces)
                {
                    var typeAttribute = type[0] as ManagementEntityAttribute;
                    {
                        // The path has the form namespace:class, e.g. Name "Foo" gives
                        // "root\Intel_SBA:Foo". One failed delete ends the loop, so the remaining
                        // classes stay in place.
                        var managementClass = new ManagementClass(WmiRoot.WmiNamespace + ":" + typeAttribute.Name);
                        managementClass.Delete();
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString()); //not a big problem though
            }

            try
            {
                base.Uninstall(savedState);
            } 
            catch (Exception e)
            {
                Console.WriteLine(e.ToString()); //not a big problem though
            }
        }
    }
}
