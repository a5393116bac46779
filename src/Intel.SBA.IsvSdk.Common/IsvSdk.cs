using System;
using System.Linq;
using System.Security;

namespace Intel.SBA.IsvSdk.Common
{
    public class IsvSdk : IIsv
    {
        /// <summary>
        /// Registration api. Starts registration process and returns back AppReg process guid and registration key.
        /// </summary>
        /// <param name="request">Request object that contains registration data</param>
        /// <param name="applicationName">Application name that gets displayed in SBA UI and that comes from ISV process</param>
        /// <returns>GUID and registration key wrapped in SecreString</returns>
        public ApplicationRegistrationInfo RegisterApplication(ApplicationRegistrationRequest request, string applicationName)
        {
            // The request is sent as serialized XML wrapped together with this assembly's product
            // version.
            XmlHolder xmlHolder = new XmlHolder
            {
                Version = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion,
                InnerXml = Serializer.SerializeObject(request)
            };

            object[] args = {Serializer.SerializeObject(xmlHolder), applicationName};
            // The method is resolved by argument types, here string and string, so applicationName
            // must not be null.
            object result = IsvFactory.InvokeIsvSdkMethod("RegisterApplication", args);

            // The reply is also an XmlHolder whose InnerXml carries the
            // ApplicationRegistrationInfo.
            XmlHolder xmlHolderResult = Serializer.DeserializeObject((string)result, typeof(XmlHolder)) as XmlHolder;

            return Serializer.DeserializeObject(xmlHolderResult.InnerXml, typeof(ApplicationRegistrationInfo)) as ApplicationRegistrationInfo;
        }

        public void UnregisterApplication(SecureString isvToken, string guid)
        {
            // The product version goes first, then token and guid; a null token or guid breaks
            // method lookup by type.
            object[] args = { System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion, isvToken, guid };
            IsvFactory.InvokeIsvSdkMethod("UnregisterApplication", args);
        }

        /// <summary>
        /// Exposed method that is called by ISV process to add event message to the SBA console.
        /// </summary>
        /// <param name="isvToken">Registration key retrieved during RegisterApplication function call</param>
        /// <param name="guid">Application guid retrieved during RegisterApplication function call</param>
        /// <param name="eventId">Arbitrary event id</param>
        /// <param name="eventSeverityLevel">Message severity level</param>
        /// <param name="eventTitle">Event title</param>
        /// <param name="message">Event message</param>
        public void AddMessage(SecureString isvToken, string guid,
                                 int eventId, MessageSeverityLevel eventSeverityLevel,
                                 string eventTitle, string message)
        {
            // Argument order and types must match the target AddMessage overload, which is found
            // by types.
            object[] args = { System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion, isvToken, guid, eventId, eventSeverityLevel, eventTitle, message };
            IsvFactory.InvokeIsvSdkMethod("AddMessage", args);
        }
    }
}
