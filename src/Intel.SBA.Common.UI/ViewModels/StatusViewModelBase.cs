/*
 * Holds a summary panel's bindable state: each setter stores the value and then raises a change
 * notification under the property's name. Derived classes answer whether admin rights are
 * required, whether the user can edit and whether the application is configured, and they supply
 * the setup and secondary commands. SetupButtonText is computed from IsConfigured on every read,
 * and nothing in this class raises a notification for it. A derived class whose configured state
 * changes must therefore raise "SetupButtonText" itself for a bound button to update.
 */
using System.Windows.Input;
using Intel.SBA.Common.UI.Properties;

namespace Intel.SBA.Common.UI.ViewModels
{
    /// <summary>
    /// Base of an application's summary: a title and text, the application's task list, a setup
    /// button and an optional secondary button. Controls/SummaryView shows it.
    /// </summary>
    public abstract class StatusViewModelBase<TTasksViewModel> : ViewModelBase
    {
        private string _summaryTitleText;
        private string _summaryText;
        private string _summaryViewSecondaryButtonText;
        /// <summary>
        /// Starts false and stays false until a derived class sets it.
        /// </summary>
        private bool _showSecondarySummaryViewButton;
        private TTasksViewModel _tasksViewModel;

        public string SummaryTitleText
        {
            get { return _summaryTitleText; }
            set { _summaryTitleText = value; NotifyPropertyChanged("SummaryTitleText"); }
        }

        public string SummaryText
        {
            get { return _summaryText; }
            set { _summaryText = value; NotifyPropertyChanged("SummaryText"); }
        }

        public string SummaryViewSecondaryButtonText
        {
            get { return _summaryViewSecondaryButtonText; }
            set { _summaryViewSecondaryButtonText = value; NotifyPropertyChanged("SummaryViewSecondaryButtonText"); }
        }

        public bool ShowSecondarySummaryViewButton
        {
            get { return _showSecondarySummaryViewButton; }
            set { _showSecondarySummaryViewButton = value; NotifyPropertyChanged("ShowSecondarySummaryViewButton"); }
        }

        /// <summary>
        /// Virtual: an override replaces both accessors, including the change notification, unless
        /// it calls base.
        /// </summary>
        public virtual TTasksViewModel TasksViewModel
        {
            get { return _tasksViewModel; }
            set { _tasksViewModel = value; NotifyPropertyChanged("TasksViewModel"); }
        }

        public abstract bool IsAdminRequired { get; }

        public abstract bool CanUserEdit { get; }

        public abstract bool IsConfigured { get; }

        /// <summary>
        /// The setup button reads "Edit settings" once the application is configured.
        /// </summary>
        public string SetupButtonText
        {
            // The value is never stored. For example, when IsConfigured is false the Setup
            // resource text is returned, and on the next read after IsConfigured becomes true the
            // Edit settings text is returned.
            get { return IsConfigured ? Resources.StatusViewModelBase_EditSettings : Resources.StatusViewModelBase_Setup; }
        }

        public abstract ICommand SetupCommand { get; }

        public abstract ICommand SecondaryButtonCommand { get; }
    }
}
