/*
 * Loads and stores a logo image string and an application title as XML in a file named
 * Branding.xml, resolved against the process's current directory. GetBrandingInfo deserializes
 * that file and SaveBrandingInfo overwrites it, both through an XmlSerializer of this type.
 */
using System;
using System.Xml.Serialization;

namespace SbaCustomized
{
    public class BrandingInfo
    {
        // Instance Data
        public string LogoImage = "";
        /// <summary>
        /// Default for new instances, which XmlSerializer also keeps when the XML lacks this
        /// element.
        /// </summary>
        public string ApplicationTitle = "Intel(R) Small Business Advantage Scale Tool";

        // Static Methods
        public static BrandingInfo GetBrandingInfo()
        {
            // Stays null if the file is missing or cannot be read or parsed, so callers must
            // handle a null result.
            BrandingInfo bi = null;
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(BrandingInfo));

                // FileShare.Read lets other readers open the file at the same time.
                using (System.IO.FileStream fs = System.IO.File.Open("Branding.xml",
                    System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    if (fs != null)
                    {
                        bi = (BrandingInfo)xmlSerializer.Deserialize(fs);
                    }
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
            }
            return bi;
        }

        /// <summary>
        /// Any exception is caught and discarded, so the caller gets no sign that saving failed.
        /// </summary>
        public static void SaveBrandingInfo(BrandingInfo bi)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(BrandingInfo));
                // FileMode.Create creates the file or truncates an existing one, so the new XML
                // replaces the old content.
                using (System.IO.FileStream fs = System.IO.File.Open("Branding.xml",
                    System.IO.FileMode.Create))
                {
                    if (fs != null)
                    {
                        xmlSerializer.Serialize(fs, bi);
                        fs.Close();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
