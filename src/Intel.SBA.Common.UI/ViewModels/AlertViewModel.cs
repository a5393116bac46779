/*
 * Holds what an alert prompt shows and does: an icon, the message text, labels for the accept and
 * cancel choices, and the commands behind them. Each setter stores the value and raises a change
 * notification under the property's own name, so a bound view updates whenever a caller replaces
 * any part. Renaming a property means changing its string too.
 */
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Intel.SBA.Common.UI.ViewModels
{
    public class AlertViewModel : ViewModelBase
    {
        private ICommand _acceptCommand;
        private string _acceptText;
        private BitmapSource _alertIcon;
        private string _alertText;
        private ICommand _cancelCommand;
        private string _cancelText;


        /// <summary>
        /// Nothing is filled in by default, so every part of the alert is null until a caller
        /// assigns it.
        /// </summary>
        public BitmapSource AlertIcon
        {
            get { return _alertIcon; }
            set
            {
                _alertIcon = value;
                NotifyPropertyChanged("AlertIcon");
            }
        }

        public string AlertText
        {
            get { return _alertText; }
            set
            {
                _alertText = value;
                NotifyPropertyChanged("AlertText");
            }
        }

        public string CancelText
        {
            get { return _cancelText; }
            set
            {
                _cancelText = value;
                NotifyPropertyChanged("CancelText");
            }
        }

        public string AcceptText
        {
            get { return _acceptText; }
            set
            {
                _acceptText = value;
                NotifyPropertyChanged("AcceptText");
            }
        }

        /// <summary>
        /// The command is exposed as given. The bound view decides when it runs, and a replacement
        /// reaches the view through the notification below.
        /// </summary>
        public ICommand AcceptCommand
        {
            get { return _acceptCommand; }
            set
            {
                _acceptCommand = value;
                NotifyPropertyChanged("AcceptCommand");
            }
        }
        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
            set
            {
                _cancelCommand = value;
                NotifyPropertyChanged("CancelCommand");
            }
        }
    }
}
