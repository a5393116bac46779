/*
 * Data model for an application provider, built to round-trip through XmlSerializer. Values the
 * serializer cannot handle directly are marked XmlIgnore and paired with string properties that it
 * reads and writes instead: StoreUrl and DescriptionLinkUri with their string forms, and each
 * BitmapImage with its source path. Setting an image records its URI string, and setting the
 * string loads a new BitmapImage, so either side keeps the other in step. Company comes from the
 * assembly's AssemblyCompany attribute at construction, and Status changes raise PropertyChanged
 * for bound views.
 */
using System;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using System.ComponentModel;
using Intel.SBA.Common.Extensions;
using System.Reflection;

namespace Intel.SBA.Common.Contracts
{
    /// <summary>
    /// Base application provider data model.
    /// </summary>
    public class ApplicationModelBase : IApplicationModel
    {
        private string _longDescription;
        private string _longName;
        private BitmapImage _smallImage;
        private BitmapImage _largeImage;
        private string _largeImageOriginalString;
        private string _smallImageOriginalString;
        private BitmapImage _descriptionImage;
        private string _descriptionImageOriginalString;
        private ApplicationStatus _status;

        public ApplicationModelBase()
        {
            // GetType returns the runtime type, so a subclass declared in another assembly takes
            // that assembly's company; with no AssemblyCompany attribute, Company stays null.
            var assembly = GetType().Assembly;

            var companyAttribute = ReflectionHelper.GetCustomAttribute<AssemblyCompanyAttribute>(assembly);

            if (companyAttribute != null)
                Company = companyAttribute.Company;
        }

        public String ApplicationName { get; set; }

        /// <summary>
        /// Represents unique identifier in order to distinguish application providers.
        /// Application provider must generate GUID and persist it in order to avoid conflicts.
        /// </summary>
        [XmlElement("GUID")]
        public Guid Guid { get; set; }

        public string CommandLineIdentifier { get; set; }

        /// <summary>
        /// In case LongName is not specified use ApplicationName.
        /// </summary>
        [XmlIgnore]
        public String LongName
        {
            // Null and empty both fall back: with _longName "" and ApplicationName "Foo", this
            // returns "Foo".
            get
            {
                if (!String.IsNullOrEmpty(_longName))
                    return _longName;
                return ApplicationName;
            }
            set { _longName = value; }
        }

        [XmlIgnore]
        public String Company { get; set; }

        [XmlIgnore]
        public String ShortDescription { get; set; }

        /// <summary>
        /// In case LongDescription is not specified use ShortDescription.
        /// </summary>
        [XmlIgnore]
        public String LongDescription 
        {
            // Same fallback as LongName, from an empty or null long description to
            // ShortDescription.
            get
            {
                if (!String.IsNullOrEmpty(_longDescription))
                    return _longDescription;
                return ShortDescription;
            }
            set { _longDescription = value; }
        }

        [XmlIgnore]
        public String Category { get; set; }

        public String LaunchCommand { get; set; }
        public String LaunchCommandArguments { get; set; }

        [XmlIgnore]
        public int SortPriority { get; set; }

        /// <summary>
        /// Rating must be in range of 0 (no stars) to 5 (5 stars).
        /// </summary>
        [XmlIgnore]
        public int Rating { get; set; }

        /// <summary>
        /// URL for additional info
        /// </summary>
        [XmlIgnore]
        public Uri StoreUrl { get; private set; }

        #region XmlFieldProperties

        /// <summary>
        /// For internal use!
        /// </summary>
        [XmlElement("StoreUrl")]
        public string _StoreUrl
        {
            // StoreUrl's setter is private, so within this class this string property is the only
            // way it gets set, and it is what XML reading fills.
            get
            {
                if(StoreUrl != null)
                    return StoreUrl.ToString();
                return null;
            }
            set
            {
                if(value == null)
                    StoreUrl = null;
                else
                {
                    // Uri(string) needs an absolute URI; a relative or malformed value throws
                    // UriFormatException, which is not caught here and so reaches whoever set it,
                    // such as the XML reader.
                    StoreUrl = new Uri(value);
                }
            }
        }

        /// <summary>
        /// For internal usage.
        /// </summary>
        [XmlIgnore]
        public BitmapImage SmallImage 
        {
            get { return _smallImage; }
            set 
            {
                // Clearing first keeps the saved path in step: a null image also drops the path. A
                // non-null image must have UriSource set, since its string is read to record the
                // path.
                _smallImage = value;
                _smallImageOriginalString = null;
                if (_smallImage != null)
                    _smallImageOriginalString = _smallImage.UriSource.ToString();
            }
        }

        /// <summary>
        /// For internal usage.
        /// </summary>
        [XmlIgnore]
        public BitmapImage LargeImage 
        {
            get { return _largeImage; }

            //if user changes the image, we don't automatically reload it in order to free up file lock
            set 
            { 
                // Same pairing as SmallImage: the path written to XML follows the image assigned
                // here.
                _largeImage = value;
                _largeImageOriginalString = null;
                if (_largeImage != null)
                    _largeImageOriginalString = _largeImage.UriSource.ToString();
            }
        }

        /// <summary>
        /// LargeImage related URI string, used by xml deserialization.
        /// </summary>
        [XmlElement("ApplicationIconFullPath")]
        [System.ComponentModel.Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string LargeImageOriginalString 
        {
            get { return _largeImageOriginalString; }
            set
            {
                // The string is kept even when loading fails, so it is written back unchanged on
                // the next save while the image is null. UriKind.Absolute rejects a relative path
                // such as "icons\a.png", which lands in the catch.
                _largeImageOriginalString = value;
                if(_largeImageOriginalString != null)
                {
                    try
                    {
                        _largeImage = new BitmapImage(new Uri(_largeImageOriginalString, UriKind.Absolute));
                    }
                    catch
                    {
                        _largeImage = null;
                    }
                }
            }
        }

        /// <summary>
        /// SmallImage related URI string, used by xml deserialization.
        /// </summary>
        [XmlElement("SmallApplicationIconFullPath")]
        [System.ComponentModel.Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string SmallImageOriginalString
        {
            get { return _smallImageOriginalString; }
            set
            {
                // Mirrors LargeImageOriginalString for the small icon.
                _smallImageOriginalString = value;
                if (_smallImageOriginalString != null)
                {
                    try
                    {
                        _smallImage = new BitmapImage(new Uri(_smallImageOriginalString, UriKind.Absolute));
                    }
                    catch
                    {
                        _smallImage = null;
                    }
                }
            }
        }
        #endregion

        public string Description { get; set; }

        [XmlIgnore]
        public BitmapImage DescriptionImage
        {
            get { return _descriptionImage; }
            set
            {
                // Same image and path pairing as SmallImage.
                _descriptionImage = value;
                _descriptionImageOriginalString = null;
                if (_descriptionImage != null)
                    _descriptionImageOriginalString = _descriptionImage.UriSource.ToString();
            }
        }
        /// <summary>
        ///  DescriptionFull path 
        /// </summary>
        [XmlElement("DescriptionImageFullPath")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string DescriptionImageOriginalString
        {
            get { return _descriptionImageOriginalString; }
            set
            {
                // As with the icon paths, a load failure nulls the image but keeps the string.
                _descriptionImageOriginalString = value;
                if (_descriptionImageOriginalString != null)
                {
                    try
                    {
                        _descriptionImage = new BitmapImage(new Uri(_descriptionImageOriginalString, UriKind.Absolute));
                    }
                    catch
                    {
                        _descriptionImage = null;
                    }
                }
            }
        }

        [XmlIgnore]
        public Uri DescriptionLinkUri { get; set; }
        //For internal usage
        [XmlElement("DescriptionLinkUri")]
        public string _DescriptionLinkUri
        {
            // String form used for XML, since DescriptionLinkUri itself is ignored by the
            // serializer.
            get
            {
                if (DescriptionLinkUri != null)
                    return DescriptionLinkUri.ToString();
                return null;
            }
            set
            {
                if (value == null)
                    DescriptionLinkUri = null;
                else
                {
                    // As in _StoreUrl, a string that is not an absolute URI throws here and is not
                    // caught.
                    DescriptionLinkUri = new Uri(value);
                }
            }
        }

        public string DescriptionLinkText { get; set; }

        [XmlIgnore]
        public ApplicationStatus Status
        {
            get { return _status; }
            set
            {
                // Raises PropertyChanged on every assignment, even when the value is unchanged.
                _status = value;
                NotifyPropertyChanged("Status");
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>Event raised when a property on this object has a new value.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The event data</param>
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a subscriber removed on another thread between
            // the check and the call cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler == null) return;
            handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
