/*
 * Wraps the recovery details view model with a localized title that is shown. The details model is
 * built in the constructor, and building it queries the service for the chosen questions, so
 * constructing this model calls the service.
 */
using System.Windows;
using Intel.SBA.Common.UI.Properties;

namespace Intel.SBA.Common.UI.ViewModels
{
    class PasswordRecoveryViewModel : ViewModelBase
    {
        #region Public Members

        public PasswordRecoveryViewModel()
        {
            DetailsViewModel = new PasswordRecoveryDetailsViewModel();
            // Visible, unlike the login wrapper, which collapses its title.
            ShowTitle = Visibility.Visible;
        }
        
        public string Title
        {
            get { return Resources.PasswordRecoveryDetailsView_Title; }
        }

        private Visibility _showTitle;
        public Visibility ShowTitle
        {
            get { return _showTitle; }
            set
            {
                _showTitle = value; NotifyPropertyChanged("ShowTitle");
            }
        }

        public PasswordRecoveryDetailsViewModel DetailsViewModel { get; set; }
        #endregion Public Members
    }
}
