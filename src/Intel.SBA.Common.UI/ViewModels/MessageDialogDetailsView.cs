/*
 * Holds an arbitrary object as the body of a message dialog. It raises a change notification when
 * that object is replaced, so a bound view can pick a template for the new content.
 */
using System.Windows.Input;

namespace Intel.SBA.Common.UI.ViewModels
{
    public class MessageDialogDetailsView : ViewModelBase
    {
        #region Public Members

        private object _detailsViewModel;
        public object DetailsViewModel
        {
            get { return _detailsViewModel; }
            set
            {
                _detailsViewModel = value;
                NotifyPropertyChanged("DetailsViewModel");
            }
        }

        public ICommand AcceptCommand
        {
            get
            {
                return new RelayCommand(param =>
                {

                });
            }
        }
        #endregion Public Members
    }
}
