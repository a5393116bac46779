using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using System.Windows.Controls;
using Intel.SBA.Common.UI.Contracts;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.SoftwareMonitor.Common;

namespace SoftwareMonitorHost
{
    /// <summary>
    /// The host's side of IApplicationSettings, which the plug-in imports.
    /// </summary>
    [Export(typeof(IApplicationSettings))]
    class HostSettings : IApplicationSettings
    {
        public Func<Window> GenerateNewApplicationSettingsView()
        {
            return () => new Window { Title = "Settings", Width = 400, Height = 300 };
        }

        public bool CheckConfiguredAndDirectToSetPasswordDialog()
        {
            // This host has no set-password dialog of its own: it only says that one is needed.
            if (!new ServiceManager().IsServiceConfigured())
            {
                MessageBox.Show("Set the service password first.");
            }
            return false;
        }

        public void OpenAlertCenter(string applicationName)
        {
            MessageBox.Show("The alert center opens here, showing the messages of " + applicationName + ".");
        }
    }

    /// <summary>
    /// Loads the plug-in the way the main window does: MEF catalog, themes and the plug-in's
    /// resources, then each "ApplicationViewModel" export as its tile with its summary page below.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var app = new Application();
            var catalog = new AggregateCatalog(
                new AssemblyCatalog(typeof(ISoftwareMonitor).Assembly),      // core library
                new AssemblyCatalog(typeof(ThemeAttribute).Assembly),        // Intel.SBA.Common.UI: themes
                new AssemblyCatalog(typeof(IApplicationSettings).Assembly),  // the plug-in
                new AssemblyCatalog(typeof(Program).Assembly));              // HostSettings
            var container = new CompositionContainer(catalog);

            foreach (var theme in container.GetExportedValues<ResourceDictionary>(ThemeAttribute.ContractNameAttribute))
            {
                app.Resources.MergedDictionaries.Add(theme);
            }
            foreach (var resources in container.GetExportedValues<ResourceDictionary>(ApplicationResourcesAttribute.ContractNameAttribute))
            {
                app.Resources.MergedDictionaries.Add(resources);
            }

            var panel = new StackPanel();
            foreach (object application in container.GetExportedValues<object>(ApplicationViewModelAttribute.ContractAttributeName))
            {
                panel.Children.Add(new ContentControl { Content = application });
                var summary = new ContentControl { DataContext = application };
                summary.SetBinding(ContentControl.ContentProperty, "SummaryViewModel");
                panel.Children.Add(summary);
            }
            app.Run(new Window { Title = "Software monitor host", Width = 800, Height = 700, Content = panel });
        }
    }
}
