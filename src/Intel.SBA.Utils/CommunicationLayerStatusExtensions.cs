/*
 * Turns exceptions into integer Status codes for a WMI caller, and turns a Status back into an
 * exception. Conversion first looks up the exception's exact runtime type in a fixed map. For
 * SBAException instances it then checks the event ID for the two password lockout messages, and
 * otherwise it yields Failed. ThrowOnError goes the other way, raising a returned status as
 * ProvisioningModeException or CommunicationLayerException.
 */
using System;
using System.Collections.Generic;
using Intel.SBA.Utils;
using Status = Intel.SBA.ServiceManager.Common.Status;

namespace Intel.SBA.Utils
{
    public static class CommunicationLayerStatusExtensions
    {
        /// <summary>
        /// Keys match the exact runtime type only, because lookup uses GetType(). That is why
        /// ArgumentNullException and ArgumentOutOfRangeException are listed beside
        /// ArgumentException, and why a subclass not listed here gets Failed.
        /// </summary>
        private static readonly Dictionary<Type, Status> Map = new Dictionary<Type, Status> {
                {typeof (UnauthorizedAccessException), Status.Unauthorized},
                {typeof (ServiceNotConfiguredException), Status.InvalidOperation},
                {typeof (ArgumentOutOfRangeException), Status.InvalidParameter},
                {typeof (ArgumentException), Status.InvalidParameter},
                {typeof (ArgumentNullException), Status.InvalidParameter},
                {typeof (InvalidOperationException), Status.InvalidOperation},
             };

        [Obsolete("From WMI provider use WmiImportedBase.SafeRunWmiTask idiom instead.")]
        public static int LogAndConvertToIntCommunicationLayerStatus(this Exception ex, ILogger logger)
        {
            if (logger != null)
                logger.Error(ex);
            return ToIntCommunicationLayerStatus(ex);
        }

        /// <summary>
        /// Converts exception to int defining error for WMI caller - no logging.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <returns>converted exception to status of caller</returns>
        public static int ToIntCommunicationLayerStatus(this Exception ex)
        {
            if (!Map.TryGetValue(ex.GetType(), out Status status))
            {
                // Example: a CommunicationLayerException is not in the map but is an SBAException.
                // Its EventId is CommunicationLayerException, which matches neither case, so it
                // converts to Failed.
                if (ex is SBAException sbaException)
                {
                    switch (sbaException.EventId)
                    {
                        case MessagesId.MessagePasswordLock:
                            //Unspecified password lock out.
                            return (int)Status.PasswordLock;
                        case MessagesId.MessagePasswordLockReboot:
                            //Time based password lock out.
                            return (int)Status.PasswordLockReboot;
                    }
                }

                return (int)Status.Failed;
            }
            return (int)status;
        }

        /// <summary>
        /// Overload of exception conversion with custom logger.
        /// </summary>
        /// <param name="ex">Exception to convert.</param>
        /// <param name="logger">Logger used to log exception.</param>
        public static int ToCommunicationLayerStatus(this Exception ex, ILogger logger)
        {
            // Logs before converting, whatever the result; with a null logger only the conversion
            // runs.
            logger?.Error(ex);
            
            if (!Map.TryGetValue(ex.GetType(), out Status status))
            {
                if (ex is SBAException sbaException)
                {
                    switch (sbaException.EventId)
                    {
                        case MessagesId.MessagePasswordLock:
                            //Unspecified password lock out.
                            return (int)Status.PasswordLock;
                        case MessagesId.MessagePasswordLockReboot:
                            //Time based password lock out.
                            return (int)Status.PasswordLockReboot;
                    }
                }

                return (int)Status.Failed;
            }
            return (int)status;
        }
        
        public static void ThrowOnError(this Status status)
        {
            if (status == Status.NoError)
                return;
            
            // AdminControlMode is the one non-success code raised as ProvisioningModeException;
            // every other code is wrapped, with its value, in CommunicationLayerException.
            if(status == Status.AdminControlMode)
                throw new ProvisioningModeException();

            throw new CommunicationLayerException(status);
        }
    }
}
