namespace Intel.SBA.Common.UI
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;

    using Intel.SBA.Common.Configuration;
    using Intel.SBA.Common.Contracts;
    using Intel.SBA.Common.UI.Controls;
    using Intel.SBA.ServiceManager.Common;
    using Intel.SBA.Utils;
    using SeverityLevel = Intel.SBA.ServiceManager.Common.SeverityLevel;

    /// <summary>
    /// The base class for our view model types.
    /// </summary>
    [Serializable]
    public abstract class ViewModelBase : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Static, so the corrupted-settings message appears at most once per process, across all
        /// view models.
        /// </summary>
        private static bool _criticalErrorHasBeenShown;
        private Uri _windowIconPath;
        public virtual bool Localized
        {
            get { return _localized; }
            set { _localized = value; }
        }

        private bool _localized = true;
        private bool _isValid = true;

        #region Constructors

        /// <summary>
        /// Instantiates a new ViewModelBase object.
        /// </summary>
        protected ViewModelBase()
        {
            // Localized keeps its field default of true here.
            InitializeViewModel();
        }

        /// <summary>
        /// Instantiates a new ViewModelBase object.
        /// </summary>
        protected ViewModelBase(bool localized)
        {
            // Set before InitializeViewModel, which reads it to decide whether default settings
            // are loaded.
            Localized = localized;
            InitializeViewModel();
        }

        #endregion // Constructors

        #region Internal Methods
        protected ApplicationStatus GetApplicationSeverity(Guid ApplicationGuid)
        {
            // Returns DefaultNotSet when no entry matches the id. With duplicate ids, the first match
            // decides. Each call queries a new ServiceManager.
            var severity = ApplicationStatus.DefaultNotSet;
            var serviceManager = new ServiceManager();
            var appsState = serviceManager.ApplicationsState();
            var appState = appsState.FirstOrDefault(app => app.ApplicationId == ApplicationGuid);
            if (appState != null)
                severity = SeverityToStatusConverter(appState.ApplicationSeverityLevel);
            return severity;
        }

        /// <summary>
        /// Only Normal and Warning map to a known status. Every other level gives DefaultNotSet.
        /// </summary>
        protected ApplicationStatus SeverityToStatusConverter(SeverityLevel severityLevel)
        {
            var status = ApplicationStatus.DefaultNotSet;
            switch (severityLevel)
            {
                case SeverityLevel.Normal:
                    status = ApplicationStatus.Success;
                    break;
                case SeverityLevel.Warning:
                    status = ApplicationStatus.ErrorNonCritical;
                    break;
                default:
                    status = ApplicationStatus.DefaultNotSet;
                    break;
            }

            return status;
        }

        protected ApplicationStatus GetApplicationStatus(Guid guid)
        {
            var status = ApplicationStatus.DefaultNotSet;
            var serviceManager = new ServiceManager();
            var applicationsState = serviceManager.ApplicationsState();
            // Scans every entry, so with duplicate ids the last match decides, unlike
            // GetApplicationSeverity.
            foreach (var appState in applicationsState)
            {
                if (appState.ApplicationId == guid)
                {
                    status = SeverityToStatusConverter(appState.ApplicationSeverityLevel);
                }
            }
            return status;
        }
        #endregion // Internal Methods

        void InitializeViewModel()
        {
            // The default icon is set first, so it remains when settings are reset, lack an icon
            // or fail to read. No handler is attached yet, so this raises nothing.
            WindowIconPath = new Uri("pack://application:,,,/ProductName.ico");
            // Localized is virtual and read during construction, so a derived override runs before
            // the derived constructor body.
            if (!Localized)
                XmlFile<UiSettingsData>.LoadDefault = true;
            // Load sits outside the try, so its exceptions reach the constructor's caller. Only
            // the icon read below is guarded.
            var data = UiSettingsData.Load(out var reset);
            try
            {
                if (!reset && data?.DesktopIcon != null && data.DesktopIcon.UriSource != null)
                {
                    WindowIconPath = data.DesktopIcon.UriSource;
                }
            }
            catch (Exception ex)
            {
                SbaLogger.Instance.Error(ex);
            }
        }

        #region Debugging Aides

        /// <summary>
        /// Warns the developer if this object does not have
        /// a public property with the specified name. Calls to this
        /// method are omitted in a Release build.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        private void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = "Invalid property name: " + propertyName;

                // Without this flag, an invalid name has no effect.
                if (ThrowOnInvalidPropertyName)
                    throw new Exception(msg);
            }
        }

        /// <summary>
        /// Returns whether an exception is thrown when an invalid property name
        /// is passed to the VerifyPropertyName method.
        /// The default value is false.
        /// </summary>
        protected bool ThrowOnInvalidPropertyName { get; set; }

        #endregion // Debugging Aides

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            // Copied to a local, so a handler removed between the check and the call cannot cause
            // a null reference.
            PropertyChangedEventHandler delegateHandler = PropertyChanged;
            if (delegateHandler == null)
                return;

            var e = new PropertyChangedEventArgs(propertyName);
            delegateHandler(this, e);
        }

        #endregion // INotifyPropertyChanged Members

        #region Data

        /// <summary>
        /// Gets the ProductName.
        /// </summary>
        /// <remarks>
        /// You should use the Binding infrastructure to display ProductName to the user whenever possible.
        /// </remarks>
        public string ProductName
        {
            get
            {
                // Reading ProductName can open a modal error box the first time it is read while
                // the settings are flagged corrupted.
                if (GlobalApplicationInfo.UiSettingDataIsCorrupted && !_criticalErrorHasBeenShown)
                {
                    MessageBoxView.Error(string.Format(LocalizedMessages.GetMessage(MessagesId.DefaultFolderGroupUsed), GlobalApplicationInfo.ProductName));
                    _criticalErrorHasBeenShown = true;
                }
                return GlobalApplicationInfo.ProductName;
            }
        }
        public Uri WindowIconPath
        {
            get => _windowIconPath;
            set
            {
                _windowIconPath = value;
                NotifyPropertyChanged(nameof(WindowIconPath));
            }
        }
        /// <summary>
        /// This alias raises no notification of its own, so bindings to it are not refreshed when
        /// WindowIconPath changes.
        /// </summary>
        public Uri WindowIcon => WindowIconPath;

        /// <summary>
        /// Null means no error for any column unless a derived class overrides this.
        /// </summary>
        public virtual string this[string columnName] => null;

        public virtual string Error { get; set; }

        public virtual bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }

        public bool NeedToValidateFields
        { get; set; }

        #endregion

        #region Internal Methods
        public virtual void InvalidateFields()
        {
            // The flag is set first, so overrides of NotifyAllValidatedFields see it as true.
            NeedToValidateFields = true;
            NotifyAllValidatedFields();
        }

        /// <summary>
        /// Empty here; overrides decide which fields to notify again.
        /// </summary>
        protected virtual void NotifyAllValidatedFields()
        {
        }

        #endregion // Internal Methods
    }
}
