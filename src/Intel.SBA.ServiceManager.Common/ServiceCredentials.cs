/*
 * Holds a service's credentials, checks lengths as values are set, and checks later attempts
 * against stored hashes. The service password and remediation answer are set-only properties whose
 * setters hash the value. IsServicePasswordOK and CheckRemediationAnswer compare against those
 * fields through one shared helper, which may replace a field with a new hash. Vendor entries in
 * IsvCredentials go through the same helper, looked up by guid. WriteXml and ReadXml persist each
 * field as Base64 of its ASCII text, in one fixed element order.
 */
using System;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Intel.SBA.Common.Unsafe;
using Intel.SBA.Utils;

namespace Intel.SBA.ServiceManager.Common
{
    /// <summary>
    /// Keeps only salted hashes (ComputeSaltedHash) of the service password, recovery answer and
    /// vendor passwords; the unsalted SHA-256 hashes of older files are accepted and replaced on
    /// their first match. The firmware password is kept as given because it is returned by the
    /// getter.
    /// </summary>
    public class ServiceCredentials : IXmlSerializable
    {
        /// <summary>
        /// The limits count SecureString characters and are checked only by the property setters,
        /// so ReadXml loads stored values without them.
        /// </summary>
        private const int MaxServicePasswordLength = 32;
        private const int MaxFWUserPasswordLength = 32;
        private const int MaxRemediationQuestionOrAnswerLength = 128;

        private SecureString _AMTUserPassword;
        private SecureString _servicePasswordHash;
        private string _remediationQuestion;
        private SecureString _remediationAnswerHash;
        private IsvCredentials _isvCredentials;

        /// <summary>
        /// Assigns through the properties so that each value is length-checked and the two secrets
        /// are hashed before they are stored.
        /// </summary>
        public ServiceCredentials(SecureString serviceFwUserPassword, SecureString servicePassword, string remediationQuestion, SecureString remediationAnswer)
        {
            FwUserPassword = serviceFwUserPassword;
            ServicePassword = servicePassword;
            RemediationQuestion = remediationQuestion;
            RemediationAnswer = remediationAnswer;
        }

        /// <summary>
        /// Leaves every field null, for ReadXml to fill.
        /// </summary>
        public ServiceCredentials()
        {
            
        }

        public SecureString FwUserPassword
        {
            get { return _AMTUserPassword; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("FwUserPassword");
                if (value.Length > MaxFWUserPasswordLength)
                    throw new ArgumentOutOfRangeException("FwUserPassword",
                                                          LocalizedMessages.GetMessage(
                                                              MessagesId.FwUserPasswordTooLong));
                _AMTUserPassword = value;
            }
        }

        public SecureString ServicePassword
        {
            set
            {
                if (value == null)
                    throw new ArgumentNullException("ServicePassword");
                if (value.Length > MaxServicePasswordLength)
                    throw new ArgumentOutOfRangeException("ServicePassword",
                                                          LocalizedMessages.GetMessage(
                                                              MessagesId.ServicePasswordTooLong));
                // Only the salted hash is kept, so the property has no getter, and checks go
                // through IsServicePasswordOK.
                _servicePasswordHash = value.ComputeSaltedHash(null);
            }
        }

        public string RemediationQuestion
        {
            get { return _remediationQuestion; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("RemediationQuestion");
                if (value.Length > MaxRemediationQuestionOrAnswerLength)
                    throw new ArgumentOutOfRangeException("RemediationQuestion",
                                                          LocalizedMessages.GetMessage(
                                                              MessagesId.RemediationQuestionTooLong));
                _remediationQuestion = value;
            }
        }

        public IsvCredentials IsvCredentials
        {
            // Created on first access, so ReadXml, AddIsv and IsIsvPasswordOK find an instance
            // even after the parameterless constructor.
            get { return _isvCredentials ?? (_isvCredentials = new IsvCredentials()); }
        }

        public void AddIsv(string guid, SecureString password)
        {
            // Stores the vendor password as a salted hash under its guid, in the same way as the
            // service password.
            IsvCredentials.Add(guid, password.ComputeSaltedHash(null));

        }

        public bool IsIsvPasswordOK(string guid, ref SecureString isvPassword)
        {
            // An unknown guid returns false before any hashing is done.
            if (!IsvCredentials.ContainsKey(guid))
            {
                return false;
            }

            SecureString isvSecureString = IsvCredentials[guid];
            bool result = SecureStringEqualAndFixLegacyHash(isvPassword, ref isvSecureString);
            // Writes the entry back even when nothing changed, because the helper may have
            // replaced the local copy with a new salted hash.
            IsvCredentials[guid] = isvSecureString;
            return result;
        }

        public SecureString RemediationAnswer
        {
            set
            {
                if (value == null)
                    throw new ArgumentNullException("RemediationAnswer");
                if (value.Length > MaxRemediationQuestionOrAnswerLength)
                    throw new ArgumentOutOfRangeException("RemediationAnswer",
                                                          LocalizedMessages.GetMessage(
                                                              MessagesId.RemediationAnswerAnswerTooLong));
                _remediationAnswerHash = value.ComputeSaltedHash(null);
            }
        }

        public bool IsServicePasswordOK(ref SecureString servicePassword)
        {
            // Passing the field by ref lets a match on an unsalted hash replace the field
            // directly.
            return SecureStringEqualAndFixLegacyHash(servicePassword, ref _servicePasswordHash);
        }

        /// <summary>
        /// Checks the salted hash first and only then the unsalted SHA-256 and legacy ones. On such a
        /// match, source is replaced with a new salted hash through ref, so the stored value is
        /// upgraded in place and the next check matches on the first try. The caller must persist the
        /// object for the upgrade to survive a restart.
        /// </summary>
        private static bool SecureStringEqualAndFixLegacyHash(SecureString input, ref SecureString source)
        {
            // These log lines record only the hash length and booleans, not the input or the
            // stored value.
            SbaLogger.Instance.Warning("SecureStringEqualAndFixLegacyHash started");
            // Passes the stored value in, so the salted hash is computed against it before the two
            // are compared.
            var secureStringHashed = input.ComputeSaltedHash(source);
            SbaLogger.Instance.Warning("SecureStringEqualAndFixLegacyHash hash length is " + secureStringHashed.Length);
            bool equal = source.SecureStringEqual(secureStringHashed);
            SbaLogger.Instance.Warning("SecureStringEqualAndFixLegacyHash equal" + equal);
            if (!equal)
            {
                SbaLogger.Instance.Warning("SecureStringEqualAndFixLegacyHash before SecureStringEqual with legacy");
                // Because || stops at the first match, ComputeSHA256HashLegacy runs only when
                // ComputeSHA256Hash does not match.
                equal = source.SecureStringEqual(input.ComputeSHA256Hash()) || source.SecureStringEqual(input.ComputeSHA256HashLegacy());
                SbaLogger.Instance.Warning("SecureStringEqualAndFixLegacyHash legacy equal" + equal);
                if (equal) //It's an upgrade from an unsalted hash, perform hash upgrade
                {
                    SbaLogger.Instance.Info("Password hash upgraded to a salted one");
                    // Computed with null, as the setters do, instead of against the unsalted value
                    // being replaced.
                    source = input.ComputeSaltedHash(null);
                }
            }
            SbaLogger.Instance.Warning("SecureStringEqualAndFixLegacyHash returning " + equal);
            return equal;
        }

        public bool CheckRemediationAnswer(SecureString remediationAnswer)
        {
            // A match against an unsalted answer hash replaces _remediationAnswerHash in place.
            return SecureStringEqualAndFixLegacyHash(remediationAnswer, ref _remediationAnswerHash);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Elements must come in exactly the order WriteXml writes them, because
            // ReadElementString reads the next element and expects its name. An empty element
            // decodes to an empty string, so a field that was null when written comes back
            // converted from "" instead of null.
            reader.ReadStartElement();
            _AMTUserPassword = SecurityUtils.ConvertToSecureString(
                Encoding.ASCII.GetString(Convert.FromBase64String(reader.ReadElementString("_AMTUserPassword"))));
            _servicePasswordHash = SecurityUtils.ConvertToSecureString(
                Encoding.ASCII.GetString(Convert.FromBase64String(reader.ReadElementString("_servicePasswordHash"))));
            _remediationQuestion = reader.ReadElementString("RemediationQuestion");
            _remediationAnswerHash = SecurityUtils.ConvertToSecureString(
                Encoding.ASCII.GetString(Convert.FromBase64String(reader.ReadElementString("_remediationAnswerHash"))));
            // The IsvCredentials wrapper element written by WriteXml is not read here, so
            // IsvCredentials.ReadXml starts on that element.
            IsvCredentials.ReadXml(reader);
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Null secret fields are written as empty elements, so ReadXml still finds every
            // element in sequence.
            String base64Str = _AMTUserPassword == null
                                   ? ""
                                   : Convert.ToBase64String(Encoding.ASCII.GetBytes(SecurityUtils.ConvertToString(_AMTUserPassword)));
            writer.WriteElementString("_AMTUserPassword", base64Str);
            base64Str = _servicePasswordHash == null
                            ? ""
                            : Convert.ToBase64String(Encoding.ASCII.GetBytes(SecurityUtils.ConvertToString(_servicePasswordHash)));
            writer.WriteElementString("_servicePasswordHash", base64Str);
            writer.WriteElementString("RemediationQuestion", _remediationQuestion);
            base64Str = _remediationAnswerHash == null
                            ? ""
                            : Convert.ToBase64String(Encoding.ASCII.GetBytes(SecurityUtils.ConvertToString(_remediationAnswerHash)));
            writer.WriteElementString("_remediationAnswerHash", base64Str);

            writer.WriteStartElement("IsvCredentials");
            IsvCredentials.WriteXml(writer);
            writer.WriteEndElement();
        }
    }
}
