/*
 * Wraps the login details view model with a fixed localized title that is kept hidden. The details
 * model is created in the constructor, so the prompt's state exists before the view binds.
 */
using System.Windows;
using Intel.SBA.Common.UI.Properties;

namespace Intel.SBA.Common.UI.ViewModels
{
    class LoginViewModel : ViewModelBase
    {
        #region Public Members
        public LoginViewModel()
        {
            DetailsViewModel = new LoginDetailsViewModel();
            // Collapsed removes the title from layout, unlike PasswordRecoveryViewModel, which
            // shows its title.
            ShowTitle = Visibility.Collapsed;
        }

        public string Title
        {
            get { return Resources.LoginViewModel_Title_Login; }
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

        public LoginDetailsViewModel DetailsViewModel { get; set; }
        #endregion Public Members
    }
}
