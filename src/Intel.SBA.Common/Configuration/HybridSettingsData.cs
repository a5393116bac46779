/*
 * Reads a culture-specific signed XML settings file through the XmlFile<HybridSettingsData> base
 * and caches the result in one static field shared by all callers. Load tries the current
 * culture's file and falls back to en-US when that file is absent. On any failure or bad load
 * status it logs the error and uses an empty object, then fills a null welcome text, welcome image
 * or PC health name with defaults. Reload clears the cache so that the next Load reads the file
 * again. Image properties travel in XML as path strings and become BitmapImage objects when set.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Intel.SBA.Utils;
using LocalizedMessages = Intel.SBA.Utils.LocalizedMessages;

namespace Intel.SBA.Common.Configuration
{
    /// <summary>
    /// Hybrid settings data.
    /// Reads Hybrid data from the signed xml file:
    ///     (FileNamePrefix + ".{CurrentCultureName}.xml", falling back to "en-US")
    /// </summary>
    [XmlRoot("HybridSettingsData")]
    public class HybridSettingsData : XmlFile<HybridSettingsData>
    {
        /// <summary>
        /// Path without an extension: the data folder plus a message-table name. Load appends "." +
        /// culture + ".xml", so culture fr-FR gives "&lt;prefix&gt;.fr-FR.xml".
        /// </summary>
        protected static string FileNamePrefix =
            GlobalApplicationInfo.ApplicationDataPath + LocalizedMessages.GetMessage(NonLocalizedMessagesId.HybridSettingsDataString);

        /// <summary>
        /// Process-wide cache, filled by Load and cleared by Reload; no lock is taken in this
        /// class.
        /// </summary>
        private static HybridSettingsData _hybridSettingsData;
        private BitmapImage _welcomeWindowImage;
        private string _welcomeWindowImageOriginalString;
        private BitmapImage _hybridImage;
        private string _hybridImageOriginalString;


        static public HybridSettingsData LoadDefaultWelcomeWindowEmpty(string defaultPcHealthAppName)
        {
            // Passes empty text rather than null, so WelcomeWindowText ends up non-null after the
            // first load.
            return Load("", defaultPcHealthAppName);
        }

        /// <summary>
        /// This method should not be used by SBA Launcher. It should be used only by SBA GUI
        /// </summary>
        /// <param name="defaultPcHealthAppName"></param>
        /// <returns></returns>
        static public HybridSettingsData Reload(string defaultPcHealthAppName)
        {
            // Clearing the cache first makes the next Load read the file instead of returning the
            // cached object.
            _hybridSettingsData = null;
            return LoadDefaultWelcomeWindowEmpty(defaultPcHealthAppName);
        }

        /// <summary>
        /// Loads HybridSettingsData
        /// </summary>
        /// <param name="defaultWelcomeWindowText">default value if file could not be loaded</param>
        /// <param name="deaultPcHealthAppName">default value if file could not be loaded</param>
        /// <returns></returns>
        static public HybridSettingsData Load(string defaultWelcomeWindowText, string deaultPcHealthAppName)
        {
            // Reads the file only when nothing is cached; otherwise the parameters serve only to
            // fill nulls on the cached object.
            if (_hybridSettingsData == null)
            {
                try
                {
                    string cultureName = LocalizedMessages.Culture.Name;
                    // A missing current-culture file switches the name to en-US; an existing one
                    // is read as is.
                    if (!File.Exists(FileNamePrefix + "." + LocalizedMessages.Culture.Name + ".xml"))
                    {
                        cultureName = "en-US";
                    }
                    // The file must be signed. Any status other than OK or NewFileCreated is
                    // treated as a failure below.
                    _hybridSettingsData = Load(FileNamePrefix + "." + cultureName + ".xml", XmlFileSecurity.Signed);

                    if (_hybridSettingsData.FileLoadStatus != ConfigurationFileLoadStatus.OK && _hybridSettingsData.FileLoadStatus != ConfigurationFileLoadStatus.NewFileCreated)
                    {
                        throw new Exception("Invalid XML file.");
                    }
                }
                catch (Exception exception)
                {
                    // Any exception, including the thrown status error, leaves an empty object
                    // cached, so later calls don't retry until Reload.
                    _hybridSettingsData = new HybridSettingsData();
                    SbaLogger.Instance.Error(exception);
                }
            }

            // Defaults are written onto the cached object itself, so once a value is stored, later
            // callers' defaults are ignored.
            if (_hybridSettingsData.WelcomeWindowText == null)
                _hybridSettingsData.WelcomeWindowText = defaultWelcomeWindowText;

            // Setting the image through the property also stores its UriSource string, so this
            // relative path is what gets serialized.
            if (_hybridSettingsData.WelcomeWindowImage == null)
                _hybridSettingsData.WelcomeWindowImage = new BitmapImage(new Uri(@"/IntelSmallBusinessAdvantage;component/Views/Images/img_home.png", UriKind.Relative));

            if (_hybridSettingsData.PcHealthHybridName == null)
                _hybridSettingsData.PcHealthHybridName = deaultPcHealthAppName;

            return _hybridSettingsData;
        }

        /// <summary>
        /// The value to display for the welcome window text.
        /// </summary>
        [XmlElement("WelcomeWindowText")]
        public string WelcomeWindowText
        {
            get;
            set;
        }

        /// <summary>
        /// Not serialized; WelcomeWindowImageOriginalString carries the image in XML.
        /// </summary>
        [XmlIgnore]
        public BitmapImage WelcomeWindowImage
        {
            get
            {
                return _welcomeWindowImage;
            }
            // Keeps the image and its path string in step: null clears both, and otherwise the
            // string is taken from UriSource.
            set
            {
                _welcomeWindowImage = value;
                _welcomeWindowImageOriginalString = null;
                if (_welcomeWindowImage != null)
                {
                    _welcomeWindowImageOriginalString = _welcomeWindowImage.UriSource.ToString();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XmlElement("WelcomeWindowImageFullPath")]
        public string WelcomeWindowImageOriginalString
        {
            get
            {
                return _welcomeWindowImageOriginalString;
            }
            // Called with the stored path when the XML is read. It parses the path as an absolute
            // URI and, on failure, leaves the image null but keeps the string. A null value leaves
            // the current image unchanged.
            set
            {
                _welcomeWindowImageOriginalString = value;

                if (_welcomeWindowImageOriginalString != null)
                {
                    try
                    {
                        _welcomeWindowImage = new BitmapImage(new Uri(_welcomeWindowImageOriginalString, UriKind.Absolute));
                    }
                    catch
                    {
                        _welcomeWindowImage = null;
                    }
                }
            }
        }

        /// <summary>
        /// The value to display for the PC Health Application.
        /// </summary>
        [XmlElement("PcHealthHybridName")]
        public string PcHealthHybridName
        {
            get;
            set;
        }

        [XmlIgnore]
        public BitmapImage HybridImage
        {
            // Read-only; the image is set only through HybridImageOriginalString.
            get
            {
                return _hybridImage;
            }
        }



        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("HybridImageFullPath")]
        public string HybridImageOriginalString
        {
            get
            {
                return _hybridImageOriginalString;
            }

            // Same as the welcome image path setter, except that parse failures are logged.
            set
            {
                _hybridImageOriginalString = value;
                if (_hybridImageOriginalString != null)
                {
                    try
                    {
                        _hybridImage = new BitmapImage(new Uri(_hybridImageOriginalString, UriKind.Absolute));
                    }
                    catch(Exception exception)
                    {
                        SbaLogger.Instance.Error(exception);
                        _hybridImage = null;
                    }
                }

            }
        }

        /// <summary>
        /// Has no XmlElement attribute, so the serializer uses the property name as the element
        /// name.
        /// </summary>
        public string HybridImageTooltip
        {
            get; set;
        }

        public string HybridLaunchCommand
        {
            get; set;
        }

        public string HybridLaunchCommandArguments
        {
            get; set;
        }
    }
}
