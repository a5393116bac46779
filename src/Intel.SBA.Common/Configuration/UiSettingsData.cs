/*
 * Holds the UI branding settings, loaded once from FileName into a static instance that Load hands
 * back on every later call until Reload clears it. Each image (the desktop icon, three tray icons
 * and the OEM and reseller logos) is kept as a BitmapImage next to a path string, and only the
 * string is serialized. The string setters rebuild the image when the XML is read, while the Set
 * methods and logo setters fill both sides from the other direction. SetDefaults resets every
 * setting in memory without saving.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Serialization;
using Intel.SBA.Utils;
using System.ComponentModel;

namespace Intel.SBA.Common.Configuration
{
    [XmlRoot("UiSettingsData")]
    public class UiSettingsData : XmlFile<UiSettingsData>
    {
        /// <summary>
        /// Fixed when the type is first used; Load always reads this path.
        /// </summary>
        protected static string FileName = GlobalApplicationInfo.ApplicationDataPath + LocalizedMessages.GetMessage(NonLocalizedMessagesId.UiSettingsDataXmlFile);
     
        /// <summary>
        /// Shared by Load and Reload; null means no load has been cached, so the next Load reads
        /// the file again.
        /// </summary>
        private static UiSettingsData _uiSettingsData;

        private BitmapImage _desktopIconImage;
        private string _desktopIconOriginalString;

        private BitmapImage _trayIconSuccessImage;
        private string _trayIconSuccessOriginalString;

        private BitmapImage _trayIconWarningImage;
        private string _trayIconWarningOriginalString;

        private BitmapImage _trayIconErrorImage;
        private string _trayIconErrorOriginalString;
        
        private BitmapImage _oemLogoImage;
        private string _oemLogoOriginalString;
        
        private BitmapImage _resellerLogoImage;
        private string _resellerLogoOriginalString;

        /// <summary>
        /// Reload singleton UiSettingsData object to make sure current reload is redirecting to the previous Load result
        /// For cases when user would like to override Reseller / Customer logo - during rebranding operation
        /// </summary>
        public static UiSettingsData Reload()
        {
            // Clearing the cache is what forces a fresh read; without it Load would return the old
            // instance. The corrupted flag from that load is discarded.
            _uiSettingsData = null;
            bool isCorrupted;
            return Load(out isCorrupted);
        }

        /// <summary>
        /// Load singleton UiSettingsData object from default file path.
        /// </summary>
        public static UiSettingsData Load(out bool corrupted)
        {
            // Reset first, so a call served from the cache always reports false, even if the
            // cached instance came from a corrupted file.
            corrupted = false;
            if (_uiSettingsData == null)
            {
                try
                {
                    if (!LoadDefault) //first try to load localized file
                    {
                        // Localized is set to true only when LoadDefault is false, and it is never
                        // set back here.
                        Localized = true;
                    }
                   
                    _uiSettingsData = Load(FileName, XmlFileSecurity.None);
                    
                    // A Corrupted status still caches and returns the instance; only an exception
                    // leaves the cache null, in which case null is returned and the next call
                    // retries.
                    if (_uiSettingsData.FileLoadStatus == ConfigurationFileLoadStatus.Corrupted)
                    {
                        corrupted = true;
                    }
                }
                catch (Exception ex)
                {
                    SbaLogger.Instance.Error(ex);
                    corrupted = true;
                }
            }

            return _uiSettingsData;
        }

        /// <summary>
        /// Resets in memory only. The Set methods called with null clear both the image and its
        /// path; ContactDetails gets a new empty object rather than null.
        /// </summary>
        public void SetDefaults()
        {
            BackgroundColor = BackgroundColorTheme.Light;
            SetDesktopIcon(null);
            SetTrayIconSuccess(null);
            SetTrayIconWarning(null);
            SetTrayIconError(null);
            ResellerLogo = null;
            OemLogo = null;
            LicenseAgreement = null;
            ProductName = null;
            ContactDetails = new ContactDetails();
            AccentColor = null;
            AppUpStoreDisplayed = false;
        }

        [XmlElement("BackgroundColor")]
        public BackgroundColorTheme BackgroundColor { get; set; }

        [XmlElement("ProductName")]
        public string ProductName { get; set; }

        /// <summary>
        /// Read-only; it changes through SetDesktopIcon, or through DesktopIconOriginalString when
        /// the XML is read.
        /// </summary>
        [XmlIgnore]
        public BitmapImage DesktopIcon
        {
            get
            {
                return _desktopIconImage; 
            }
        }
        public void SetDesktopIcon(string absoluteFileName)
        {
            // The path is cleared first and set only after the image is built, so a blank,
            // whitespace-only or failing path leaves both fields null. A relative path such as
            // icons\app.ico fails UriKind.Absolute, gets logged and clears the icon.
            _desktopIconOriginalString = null;
            if (StringUtils.IsTrimmedStringNullOrEmpty(absoluteFileName))
            {
                _desktopIconImage = null;
                return;
            }
            try
            {
                _desktopIconImage = new BitmapImage(new Uri(absoluteFileName, UriKind.Absolute));
                _desktopIconOriginalString = absoluteFileName;
            }
            catch (Exception ex)
            {
                SbaLogger.Instance.Error(ex);
                _desktopIconImage = null;
            }
        }

        /// <summary>
        /// Serialized form of DesktopIcon. Unlike SetDesktopIcon, the setter keeps the string even
        /// when the image cannot be built, so the saved path survives while the image is null;
        /// assigning null clears only the string and leaves the previous image.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XmlElement("DesktopIconFullPath")]
        public string DesktopIconOriginalString
        {
            get
            {
                return _desktopIconOriginalString;
            }
            set
            {
                _desktopIconOriginalString = value;
                if (_desktopIconOriginalString != null)
                {
                    try
                    {
                        _desktopIconImage = new BitmapImage(new Uri(_desktopIconOriginalString, UriKind.Absolute));
                    }
                    catch (Exception ex)
                    {
                        SbaLogger.Instance.Error(ex);
                        _desktopIconImage = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same pairing as DesktopIcon: read-only here, and changed through SetTrayIconSuccess or
        /// TrayIconSuccessOriginalString.
        /// </summary>
        [XmlIgnore]
        public BitmapImage TrayIconSuccess
        {
            get
            {
                return _trayIconSuccessImage;
            }
        }

        public void SetTrayIconSuccess(string absoluteFileName)
        {
            // Same order as SetDesktopIcon: clear the path, return on blank input, and store the
            // path only once the image exists.
            _trayIconSuccessOriginalString = null;
            if (StringUtils.IsTrimmedStringNullOrEmpty(absoluteFileName))
            {
                _trayIconSuccessImage = null;
                return;
            }
            try
            {
                _trayIconSuccessImage = new BitmapImage(new Uri(absoluteFileName, UriKind.Absolute));
                _trayIconSuccessOriginalString = absoluteFileName;
            }
            catch (Exception ex)
            {
                SbaLogger.Instance.Error(ex);
                _trayIconSuccessImage = null;
            }
        }

        /// <summary>
        /// Serialized path for TrayIconSuccess, rebuilt into an image as the XML is read; failures
        /// are logged and leave the path set with a null image.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XmlElement("TrayIconSuccessFullPath")]
        
        public string TrayIconSuccessOriginalString
        {
            get
            {
                return _trayIconSuccessOriginalString;
            }
            set
            {
                _trayIconSuccessOriginalString = value;
                if (_trayIconSuccessOriginalString != null)
                {
                    try
                    {
                        _trayIconSuccessImage = new BitmapImage(new Uri(_trayIconSuccessOriginalString, UriKind.Absolute));
                    }
                    catch (Exception ex)
                    {
                        SbaLogger.Instance.Error(ex);
                        _trayIconSuccessImage = null;
                    }
                }
            }
        }

        /// <summary>
        /// Paired with TrayIconWarningOriginalString and SetTrayIconWarning, like the other icons.
        /// </summary>
        [XmlIgnore]
        public BitmapImage TrayIconWarning
        {
            get
            {
                return _trayIconWarningImage;
            }
        }

        public void SetTrayIconWarning(string absoluteFileName)
        {
            // Blank input clears both fields; an exception from the Uri or BitmapImage constructor
            // is logged and leaves the path null.
            _trayIconWarningOriginalString = null;
            if (StringUtils.IsTrimmedStringNullOrEmpty(absoluteFileName))
            {
                _trayIconWarningImage = null;
                return;
            }
            try
            {
                _trayIconWarningImage = new BitmapImage(new Uri(absoluteFileName, UriKind.Absolute));
                _trayIconWarningOriginalString = absoluteFileName;
            }
            catch (Exception ex)
            {
                SbaLogger.Instance.Error(ex);
                _trayIconWarningImage = null;
            }
        }

        /// <summary>
        /// Assigning null clears only the string; a non-null value replaces the image or, on
        /// failure, sets it to null after logging.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XmlElement("TrayIconWarningFullPath")]        
        public string TrayIconWarningOriginalString
        {
            get
            {
                return _trayIconWarningOriginalString;
            }
            set
            {
                _trayIconWarningOriginalString = value;
                if (_trayIconWarningOriginalString != null)
                {
                    try
                    {
                        _trayIconWarningImage = new BitmapImage(new Uri(_trayIconWarningOriginalString, UriKind.Absolute));
                    }
                    catch (Exception ex)
                    {
                        SbaLogger.Instance.Error(ex);
                        _trayIconWarningImage = null;
                    }
                }
            }
        }
        
        /// <summary>
        /// Paired with TrayIconErrorOriginalString and SetTrayIconError, the same way as the other
        /// tray icons.
        /// </summary>
        [XmlIgnore]
        public BitmapImage TrayIconError
        {
            get
            {
                return _trayIconErrorImage;
            }
        }

        public void SetTrayIconError(string absoluteFileName)
        {
            // Follows SetDesktopIcon: the path survives only if the image was built from it as an
            // absolute URI.
            _trayIconErrorOriginalString = null;
            if (StringUtils.IsTrimmedStringNullOrEmpty(absoluteFileName))
            {
                _trayIconErrorImage = null;
                return;
            }
            try
            {
                _trayIconErrorImage = new BitmapImage(new Uri(absoluteFileName, UriKind.Absolute));
                _trayIconErrorOriginalString = absoluteFileName;
            }
            catch (Exception ex)
            {
                SbaLogger.Instance.Error(ex);
                _trayIconErrorImage = null;
            }
        }

        /// <summary>
        /// Rebuilds TrayIconError from the serialized path; whitespace is not trimmed here, unlike
        /// in SetTrayIconError, so a blank string reaches the Uri constructor and ends as a null
        /// image.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XmlElement("TrayIconErrorFullPath")]
        public string TrayIconErrorOriginalString
        {
            get
            {
                return _trayIconErrorOriginalString;
            }
            set
            {
                _trayIconErrorOriginalString = value;
                if (_trayIconErrorOriginalString != null)
                {
                    try
                    {
                        _trayIconErrorImage = new BitmapImage(new Uri(_trayIconErrorOriginalString, UriKind.Absolute));
                    }
                    catch (Exception ex)
                    {
                        SbaLogger.Instance.Error(ex);
                        _trayIconErrorImage = null;
                    }
                }
            }
        }

        /// <summary>
        /// The logos are set as images rather than through Set methods; the path is derived from
        /// UriSource, so an assigned image needs a non-null UriSource for ToString to succeed.
        /// Assigning null clears both fields.
        /// </summary>
        [XmlIgnore]
        public BitmapImage OemLogo
        {
            get
            {
                return _oemLogoImage;
            }
            set
            {
                _oemLogoImage = value;

                _oemLogoOriginalString = null;
                if (_oemLogoImage != null)
                {
                    _oemLogoOriginalString = _oemLogoImage.UriSource.ToString();
                }
            }
        }

        /// <summary>
        /// Reads the logo path back from XML, trying UriKind.RelativeOrAbsolute first and then
        /// UriKind.Absolute; if both throw, the image becomes null. Unlike the icon setters, these
        /// failures are not logged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XmlElement("OemLogoFullPath")]
        public string OemLogoOriginalString
        {
            get
            {
                return _oemLogoOriginalString;
            }
            set
            {
                _oemLogoOriginalString = value;
                if (_oemLogoOriginalString != null)
                {
                    try
                    {
                        _oemLogoImage = new BitmapImage(new Uri(_oemLogoOriginalString, UriKind.RelativeOrAbsolute));
                    }
                    catch
                    {
                        try
                        {
                            _oemLogoImage = new BitmapImage(new Uri(_oemLogoOriginalString, UriKind.Absolute));
                        }
                        catch
                        {
                            _oemLogoImage = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as OemLogo: an assigned image sets the path from its UriSource.
        /// </summary>
        [XmlIgnore]
        public BitmapImage ResellerLogo
        {
            get
            {
                return _resellerLogoImage;
            }
            set
            {
                _resellerLogoImage = value;

                _resellerLogoOriginalString = null;
                if (_resellerLogoImage != null)
                {
                    _resellerLogoOriginalString = _resellerLogoImage.UriSource.ToString();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XmlElement("ResellerLogoFullPath")]
        public string ResellerLogoOriginalString
        {
            get
            {
                return _resellerLogoOriginalString;
            }
            set
            {
                // Kept even if neither URI attempt yields an image, so the path stays in the
                // serialized data while ResellerLogo is null.
                _resellerLogoOriginalString = value;
                if (_resellerLogoOriginalString != null)
                {
                    try
                    {
                        _resellerLogoImage = new BitmapImage(new Uri(_resellerLogoOriginalString, UriKind.RelativeOrAbsolute));
                    }
                    catch
                    {
                        try
                        {
                            _resellerLogoImage = new BitmapImage(new Uri(_resellerLogoOriginalString, UriKind.Absolute));
                        }
                        catch
                        {
                            _resellerLogoImage = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SetDefaults resets this to false.
        /// </summary>
        [XmlElement("AppUpStoreDisplayed")]
        [XmlIgnore]
        public bool AppUpStoreDisplayed { get; set; }

        /// <summary>
        /// SetDefaults replaces it with a new ContactDetails instead of null, so after a reset
        /// callers can read its members directly.
        /// </summary>
        [XmlElement("ContactDetails")]
        public ContactDetails ContactDetails { get; set; }

        /// <summary>
        /// Null after SetDefaults, like LicenseAgreement and ProductName.
        /// </summary>
        [XmlElement("AccentColor")]
        public AccentColor AccentColor { get; set; }

        [XmlElement("LicenseAgreement")]
        public string LicenseAgreement { get; set; }
    }
}
