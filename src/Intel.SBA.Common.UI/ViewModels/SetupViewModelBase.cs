/*
 * Holds a setup dialog's display state as bindable properties: each setter stores the new value
 * and then raises a change notification under the property's own name, so any view bound to that
 * name can refresh. Derived classes supply the Save and Restore defaults commands and decide when
 * SaveEnabled and RestoreDefaultsIsVisible change.
 */
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Intel.SBA.Common.UI.Properties;

namespace Intel.SBA.Common.UI.ViewModels
{
    /// <summary>
    /// Base of an application's setup dialog: its icon, titles and information text, its details
    /// view model, and Save and Restore defaults. Controls/SetupView shows it.
    /// </summary>
    public abstract class SetupViewModelBase<TDetailsViewModel> : DialogViewViewModel<TDetailsViewModel>
    {
        private string _setupTitle;
        private string _setupSubTitle2;
        private string _setupInformation;
        private BitmapImage _appletIcon;
        /// <summary>
        /// Starts false, the default for a bool field, and stays false until a derived class sets
        /// SaveEnabled.
        /// </summary>
        private bool _saveEnabled;
        // The first tab of a setup is the one that restores defaults.
        private bool _restoreDefaultsIsVisible = true;

        protected SetupViewModelBase()
        {
            // Title comes from DialogViewViewModel. Base constructors run before derived ones, so
            // every setup dialog starts with this resource title, and a derived constructor can
            // still replace it afterwards.
            Title = Resources.SetupViewModelBase_SetupViewModelBase_SETUP;
        }

        public string SetupTitle
        {
            get { return _setupTitle; }
            // The string must match the property name exactly, because bindings to SetupTitle
            // listen for that name. The same applies to every setter below.
            set { _setupTitle = value; NotifyPropertyChanged("SetupTitle"); }
        }

        public string SetupSubTitle2
        {
            get { return _setupSubTitle2; }
            set { _setupSubTitle2 = value; NotifyPropertyChanged("SetupSubTitle2"); }
        }

        public string SetupInformation
        {
            get { return _setupInformation; }
            set { _setupInformation = value; NotifyPropertyChanged("SetupInformation"); }
        }

        public BitmapImage AppletIcon
        {
            get { return _appletIcon; }
            set { _appletIcon = value; NotifyPropertyChanged("AppletIcon"); }
        }

        public bool SaveEnabled
        {
            get { return _saveEnabled; }
            set { _saveEnabled = value; NotifyPropertyChanged("SaveEnabled"); }
        }

        public bool RestoreDefaultsIsVisible
        {
            get { return _restoreDefaultsIsVisible; }
            set { _restoreDefaultsIsVisible = value; NotifyPropertyChanged("RestoreDefaultsIsVisible"); }
        }

        /// <summary>
        /// Each derived setup dialog supplies its own Save and Restore defaults behaviour through
        /// these two commands.
        /// </summary>
        public abstract ICommand SaveCommand { get; }

        public abstract ICommand RestoreDefaultsCommand { get; }
    }
}
