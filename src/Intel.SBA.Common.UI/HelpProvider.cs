/*
 * Opens a compiled help file for any FrameworkElement that carries the attached ChmFile and Id
 * properties. A class-wide binding for ApplicationCommands.Help checks ChmFile and passes the file
 * path, under a culture-specific Documentation folder, together with the Id to
 * HelpMessage.HtmlHelp_HelpContext.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Globalization;
using Intel.SBA.Common.UI;

namespace Intel.SBA.Common.UI
{
    public static class HelpProvider
    {
        /// <summary>
        /// This must stay declared above LocalCulture, because static fields initialize in text
        /// order and GetLocalCulture reads it.
        /// </summary>
        private static readonly string ChmPathLocation = Path.DirectorySeparatorChar + "Documentation" + Path.DirectorySeparatorChar;
        private static readonly string LocalCulture = GetLocalCulture();
        /// <summary>
        /// Computed once, from the base directory and the culture chosen at type load.
        /// </summary>
        private static string ChmFolder = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + ChmPathLocation + LocalCulture + Path.DirectorySeparatorChar;
        public static readonly DependencyProperty ChmFileProperty = DependencyProperty.RegisterAttached("ChmFile", typeof(string), typeof(HelpProvider));
        /// <summary>
        /// Registered without metadata, so GetId returns 0 on elements where Id is never set.
        /// </summary>
        public static readonly DependencyProperty IdProperty = DependencyProperty.RegisterAttached("Id", typeof(uint), typeof(HelpProvider));

        static HelpProvider()
        {
            // The binding applies to every FrameworkElement instance, so no element needs its own
            // binding.
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement),
                new CommandBinding(ApplicationCommands.Help, Executed, CanExecute));
        }

        private static void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null && GetChmFile(element) != null)
            {
                // Only elements with a ChmFile report that Help can execute; for others CanExecute
                // is left untouched.
                e.CanExecute = true;
            }
        }

        private static void Executed(object sender, ExecutedRoutedEventArgs e)
        {
            HelpMessage.HtmlHelp_HelpContext(0, ChmFolder + GetChmFile(sender as FrameworkElement), GetId(sender as FrameworkElement));
        }

        public static string GetChmFile(DependencyObject obj)
        {
            return (string)obj.GetValue(ChmFileProperty);
        }

        public static void SetChmFile(DependencyObject obj, string value)
        {
            obj.SetValue(ChmFileProperty, value);
        }

        public static uint GetId(DependencyObject obj)
        {
            return (uint)obj.GetValue(IdProperty);
        }

        public static void SetId(DependencyObject obj, uint value)
        {
            obj.SetValue(IdProperty, value);
        }

        /// <summary>
        /// Falls back to en-US when no folder named after the current UI culture exists in the
        /// Documentation folder of the program's base directory.
        /// </summary>
        public static string GetLocalCulture()
        {
            // Checked once when the static fields initialize; later culture changes do not move
            // ChmFolder.
            if (!Directory.Exists(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + ChmPathLocation + System.Globalization.CultureInfo.CurrentUICulture.Name))
            {
                return @"\en-US\";
            }
            else
            {
                return System.Globalization.CultureInfo.CurrentUICulture.Name;
            }
        }
    }
}
