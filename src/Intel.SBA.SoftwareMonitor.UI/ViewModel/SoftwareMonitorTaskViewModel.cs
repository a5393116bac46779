/*
 * Wraps one Software model as a bindable task row. The constructor first forces software flagged
 * Ignore into IgnorePermenantly. It then derives the status brush, an optional icon and a font
 * style from the selection and state, and it sets IsFailed only for states outside the listed
 * cases. Status and StatusString are recomputed on every read and report unselected software as
 * ignored, except in the NotDetected and NotMonitoredYet states. IsSelected and IsNotSelected
 * present the same nullable flag, and each notifies both names.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Intel.SBA.Common.UI;
using Intel.SBA.SoftwareMonitor.Common;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Utils;
using System.Windows;

namespace Intel.SBA.SoftwareMonitor.UI.ViewModel
{
    internal class SoftwareMonitorTaskViewModel : ViewModelBase
    {
        private SolidColorBrush _statusColor;
        private BitmapImage _statusIcon;
        private FontStyle _statusFont;

        public SoftwareMonitorTaskViewModel(Software monitoredSoftware)
        {
            SoftwareModel = monitoredSoftware;
            Uri uri = null;
            //Change state to ignore based on the Ignore filters
            if (SoftwareModel.Ignore)
            {
                // This runs before the colours are chosen, so selected ignored software falls into
                // the gray IgnorePermenantly case and never into the failed default.
                SoftwareModel.State = SoftwareState.IgnorePermenantly;
            }
            System.Windows.Media.Color selectedColor;
            // A null or false selection gives gray with no icon, whatever the state, and leaves
            // IsFailed false.
            if (SoftwareModel.IsSelected != null)
            {
                if (SoftwareModel.IsSelected.Value)
                {
                    switch (SoftwareModel.State)
                    {
                        case SoftwareState.Unknown:
                            selectedColor = Colors.Gray;
                            
                            break;
                        case SoftwareState.NotDetected:
                            selectedColor = Colors.Green;
                            uri = new Uri("/Intel.SBA.SoftwareMonitor.UI;component/View/Images/successful_small.png",
                                UriKind.Relative);
                            break;
                        case SoftwareState.NotMonitoredYet:
                        case SoftwareState.Corrupted:
                            selectedColor = Colors.Red;
                            uri = new Uri("/Intel.SBA.SoftwareMonitor.UI;component/View/Images/critical_small.png",
                                UriKind.Relative);
                            break;
                        case SoftwareState.Ignored:
                        case SoftwareState.IgnorePermenantly:
                            selectedColor = Colors.Gray;
                            break;
                        // Any state not listed above counts as failed: red, the critical icon and
                        // IsFailed, which the tasks list uses to decide whether a repair is
                        // needed.
                        default:
                            selectedColor = Colors.Red;
                            uri = new Uri("/Intel.SBA.SoftwareMonitor.UI;component/View/Images/critical_small.png",
                                UriKind.Relative);
                            IsFailed = true;
                            break;
                    }
                }
                else
                {
                    selectedColor = Colors.Gray;
                }
            }
            else
            {
                selectedColor = Colors.Gray;
            }

            // The brush, icon and font are fixed at construction. Later changes to Status or
            // IsSelected do not recompute them.
            StatusColor = new SolidColorBrush(selectedColor);

            // Unknown and ignored states leave uri null, so StatusIcon stays null for them.
            if (uri != null) StatusIcon = new BitmapImage(uri);

            // Goes through the Status getter, so only a NotDetected state gets the normal font.
            // For example, an unselected NotDetected entry is normal, while a selected Unknown
            // entry is italic.
            StatusFont = Status == SoftwareState.NotDetected ? FontStyles.Normal : FontStyles.Italic;
        }

        public Software SoftwareModel { get; set; }

        public string Name
        {
            get { return SoftwareModel.ApplicationName; }
        }

        public Guid Guid
        {
            get { return SoftwareModel.Guid; }
        }

        public bool IsTaskRecommended
        {
            get { return SoftwareModel.IsTaskRecommended; }
        }

        public bool?  IsSelected
        {
            get
            {
                return SoftwareModel.IsSelected;
            }
            set 
            { 
                // Both names are notified because IsNotSelected is derived from the same flag.
                // Status and StatusString are not notified, even though both depend on selection.
                SoftwareModel.IsSelected = value;
                NotifyPropertyChanged("IsNotSelected");
                NotifyPropertyChanged("IsSelected");
            }
        }

        public bool? IsNotSelected
        {
            get
            {
                // A negated null stays null, so an undecided selection reads as null through both
                // properties, and setting IsNotSelected to null stores null.
                return !SoftwareModel.IsSelected;
            }
            set
            {
                SoftwareModel.IsSelected = !value;
                NotifyPropertyChanged("IsSelected");
                NotifyPropertyChanged("IsNotSelected");
            }
        }

        public SoftwareState Status
        {
            get
            {
                // For Non Detected and Updated state, always display the state
                // For rest of the states, configure state based on selected property
                // When not selected, the state is set to Ignored
                if (SoftwareModel.State != SoftwareState.NotDetected && SoftwareModel.State != SoftwareState.NotMonitoredYet)
                {
                    // Example: a Corrupted entry with IsSelected false reads as Ignored, while a
                    // NotMonitoredYet entry with IsSelected null still reads as NotMonitoredYet.
                    if (SoftwareModel.IsSelected == null || !SoftwareModel.IsSelected.Value)
                    {
                        return SoftwareState.Ignored;
                    }
                }
                return SoftwareModel.State;
            }
            set
            {
                // Writes the model state directly. Only StatusString is notified, not Status or
                // the brush, icon and font.
                SoftwareModel.State = value;
                NotifyPropertyChanged("StatusString");
            }
        }

        public bool IsFailed { get; set; }

        public string StatusString
        {
            get
            {
                // The order of checks matters. NotDetected and NotMonitoredYet come before
                // selection, and selection comes before the remaining states, so an unselected
                // Corrupted entry shows the ignored text.
                if (SoftwareModel.State == SoftwareState.NotDetected)
                {
                    return LocalizedMessages.GetMessage(MessagesId.PcHealthCheckupHealthyStatusString);
                }

                if (SoftwareModel.State == SoftwareState.NotMonitoredYet)
                {
                    return LocalizedMessages.GetMessage(MessagesId.PcHealthCheckupUpdatedStatusString);
                }

                if (SoftwareModel.IsSelected == null || !SoftwareModel.IsSelected.Value)
                {
                    return LocalizedMessages.GetMessage(MessagesId.PcHealthCheckupIgnoredStatusString);
                }
                if (SoftwareModel.State == SoftwareState.Unknown)
                {
                    return LocalizedMessages.GetMessage(MessagesId.ApplicationStatus);
                }
                if (SoftwareModel.State == SoftwareState.Corrupted)
                {
                    return Intel.SBA.Common.UI.Properties.Resources.PcHealthCorruptedStatusString;
                }
                
                // Reached only by selected entries, because unselected ones already returned the
                // ignored text.
                if (SoftwareModel.State == SoftwareState.IgnorePermenantly)
                { 
                    return Intel.SBA.Common.UI.Properties.Resources.SoftwareMonitorTaskViewModel_StatusString_Ignored;
                }

                // Every other selected state, including Ignored, falls back to the not-healthy
                // text.
                return LocalizedMessages.GetMessage(MessagesId.PcHealthCheckupNotHealthyStatusString);
            }
        }

        public SolidColorBrush StatusColor
        {
            get { return _statusColor; } 
            set
            {
                _statusColor = value;
                NotifyPropertyChanged("StatusColor");
            }
        }
        public BitmapImage StatusIcon
        {
            get { return _statusIcon; }
            set
            {
                _statusIcon = value;
                NotifyPropertyChanged("StatusIcon");
            }
        }

        public FontStyle StatusFont
        {
            get { return _statusFont; }
            set
            {
                _statusFont = value;
                NotifyPropertyChanged("StatusFont");
            }
        }
    }
}
