/*
 * Base view model for one application item in a list. It carries the application model, a sort
 * position, a GUID, a scale and two selection-indicator opacities, plus the icons shown for the
 * item. Icons set explicitly take priority. Otherwise the applet icon comes from the model's large
 * image, and the status icon is built from the model's status. Selection is reported by invoking
 * the ItemSelected callback with the item itself.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Intel.SBA.Common.Contracts;
using Intel.SBA.Common.UI.Extentions;

namespace Intel.SBA.Common.UI.ViewModels
{
    public class ApplicationViewModelBase : ViewModelBase
    {
        private BitmapImage _appletIcon;
        private double _itemScale;
        private double _selectedItemIndicatorOpacity;
        private BitmapImage _statusIcon;
        private double _nonSelectedItemIndicatorOpacity;

        public ApplicationViewModelBase()
        {
            // Items start at full scale with the non-selected indicator fully shown; the selected
            // indicator's opacity stays at 0.
            ItemScale = 1;
            NonSelectedItemIndicatorOpacity = 1;
        }

        /// <summary>
        /// Matches the PropertyChangedEventHandler signature. When attached to a model's change
        /// events, it re-raises StatusIcon so a binding recomputes the badge.
        /// </summary>
        protected void ApplicationOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            NotifyPropertyChanged("StatusIcon");
        }

        public Int32 SortOrder { get; set; }

        public double ItemScale
        {
            get { return _itemScale; }
            set { _itemScale = value; NotifyPropertyChanged("ItemScale"); }
        }
        
        public double SelectedItemIndicatorOpacity
        {
            get { return _selectedItemIndicatorOpacity; }
            set { _selectedItemIndicatorOpacity = value; NotifyPropertyChanged("SelectedItemIndicatorOpacity"); }
        }

        public double NonSelectedItemIndicatorOpacity
        {
            get { return _nonSelectedItemIndicatorOpacity; }
            set { _nonSelectedItemIndicatorOpacity = value; NotifyPropertyChanged("NonSelectedItemIndicatorOpacity"); }
        }

        public Action<object> ItemSelected { get; set; }

        public ICommand ItemSelectedCommand
        {
            get
            {
                // Passes the item itself, not the command parameter, to the callback. Nothing
                // happens when no callback is set.
                return new RelayCommand(obj =>
                    {
                        if (ItemSelected != null)
                        {
                            ItemSelected(this);
                        }
                    });
            }
        }

        public IApplicationModel Application { get; set; }

        public BitmapImage AppletIcon
        {
            get
            {
                // Falls back to the model's large image only while no icon has been set
                // explicitly.
                if (_appletIcon == null && Application != null)
                    return Application.LargeImage;

                return _appletIcon;
            }
            set { _appletIcon = value; NotifyPropertyChanged("AppletIcon"); }
        }

        public BitmapImage StatusIcon
        {
            get
            {
	            // The fallback image is rebuilt from the current status on every read, so a status
	            // change appears once StatusIcon is announced again.
	            if (_statusIcon == null && Application != null)
	                return GetType().Assembly.SetBitmap(StatusBadgeGet(Application.Status));

                return _statusIcon;
            }
            set { _statusIcon = value; NotifyPropertyChanged("StatusIcon"); }
        }

        protected string StatusBadgeGet(ApplicationStatus applicationStatus)
        {
            // Any status not matched below keeps this default badge path.
            var result = @"/View/Images/default_small.png";
            switch (applicationStatus)
            {
                case ApplicationStatus.ErrorCritical:
                    result = @"/View/Images/icon_status_critical_warninig.png";
                    break;
                case ApplicationStatus.ErrorNonCritical:
                    result = @"/View/Images/non_critical_small.png";
                    break;
                case ApplicationStatus.OutOfSchedule:
                    result = @"/View/Images/icon_status_out_of_schedule.png";
                    break;
                case ApplicationStatus.Success:
                    result = @"/View/Images/icon_status_successful.png";
                    break;
            }
            return result;
        }

        public Guid Guid
        {
            get;
            set;
        }
    }
}
