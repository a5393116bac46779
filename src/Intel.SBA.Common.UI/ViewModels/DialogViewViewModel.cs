/*
 * Generic dialog wrapper holding a title, a flag for showing it, and a details view model of any
 * type for the dialog body. Both constructors turn the title on, and the second passes its
 * localized flag to the base class. Each setter raises a change notification under the property's
 * name.
 */
namespace Intel.SBA.Common.UI.ViewModels
{
    public class DialogViewViewModel<TDetailsViewModel> : ViewModelBase
    {
        public DialogViewViewModel()
        {
            ShowTitle = true;
        }

        public DialogViewViewModel(bool localized):base(localized)
        {
            ShowTitle = true;
        }

        #region Public Members

        private string _title;
        private TDetailsViewModel _detailsViewModel;
        private bool _showTitle;

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }

        /// <summary>
        /// The type parameter has no constraint, so any object, or null, can be the dialog body.
        /// </summary>
        public TDetailsViewModel DetailsViewModel
        {
            get { return _detailsViewModel; }
            set
            {
                _detailsViewModel = value;
                NotifyPropertyChanged("DetailsViewModel");
            }
        }

        public bool ShowTitle
        {
            get { return _showTitle; }
            set
            {
                _showTitle = value;
                NotifyPropertyChanged("ShowTitle");
            }
        }
        #endregion Public Members
    }
}
