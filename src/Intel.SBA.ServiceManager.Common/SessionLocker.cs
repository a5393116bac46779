using System;
using Intel.SBA.Common.Configuration;
using Intel.SBA.ServiceManager.Common.Contracts;
using Intel.SBA.Utils;
using Microsoft.Win32;

namespace Intel.SBA.ServiceManager.Common
{
    [Serializable]
    internal class SBASessionLockedException : SBAException
    {        
        public SBASessionLockedException(MessagesId msg)
            : base(msg, GlobalApplicationInfo.ProductName)
        {
        }

        protected SBASessionLockedException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    public class SessionLocker
    {
        private enum NumReattempts
        {
            ThirdReattempt = 3,
            SixReattempt = 6,
            MaxInvalidPwdAttempts = 9 
        }

        private const int UntilReboot = -1;

        private readonly SessionLockerData _sessionData;
        private readonly Action _saveData;        
        private readonly MessagesId _msgLocked;
        private readonly MessagesId _msgLockedReboot;
        private readonly IMessages _messages;
        private bool _isLocked = false;

        public SessionLocker(SessionLockerData sessionData, Action saveDataDel, MessagesId msgLocked, MessagesId msgLockedReboot, IMessages messages)
        {
            if (sessionData == null)
                throw new ArgumentNullException("sessionData");

            if (saveDataDel == null)
                throw new ArgumentNullException("saveDataDel");

            if(messages != null)
                _messages = messages; 

            _saveData = saveDataDel;
            _sessionData = sessionData;                        
            _msgLocked = msgLocked;
            _msgLockedReboot = msgLockedReboot;
        }
       
        #region Public methods

        /// <summary>
        ///  Resets the timestamp for the time when the current session started and clears the
        ///  number of invalid password inputs during the session.
        /// </summary>
        /// <param name="emptyPassword">
        ///  When the boolean is true the method does not throw a SessionLockedException. This 
        ///  parameter would normally be false.        
        /// </param>
        public void ResetSessionTimeStamp(bool emptyPassword)
        {
            if (!emptyPassword)
                CheckSessionLocked();

            try
            {                
                long startTimeStamp = _sessionData.SessionStartTimeStamp;
                if (startTimeStamp != 0)
                {                    
                    var savedStarttime = new DateTime(startTimeStamp);
                    if ((DateTime.Now - savedStarttime) > new TimeSpan(1, 0, 0))
                    // If the timestamp is larger than 1 hour, reset it
                    {
                        _sessionData.SessionStartTimeStamp = DateTime.Now.Ticks;
                        _sessionData.NumAttempts = 0;
                        _saveData();
                    }
                }
                else
                    // If there was no previous timestamps, set one
                {
                    _sessionData.SessionStartTimeStamp = DateTime.Now.Ticks;
                    _sessionData.NumAttempts = 0;
                    _saveData();
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>        
        /// Handles the scenario when the user has entered an invalid password.    
        /// </summary>
        /// <param name="emptyPassword">
        ///     When the boolean is true the method does not throw a SessionLockedException.
        ///     This parameter would normally be false.
        /// </param>
        public void HandleInvalidFieldValue(bool emptyPassword)
        {
            if (emptyPassword)
                return;
            
            _sessionData.NumAttempts += 1;
            int minutesToBlock = 0;
            if (_sessionData.NumAttempts == (int)NumReattempts.ThirdReattempt)
                minutesToBlock = 1;
            if (_sessionData.NumAttempts == (int)NumReattempts.SixReattempt)
                minutesToBlock = 3;
            if (_sessionData.NumAttempts >= (int)NumReattempts.MaxInvalidPwdAttempts)
                minutesToBlock = UntilReboot;

            LockSba(minutesToBlock);
        }

        /// <summary>
        /// Locks the SBA connection for a specific amount of minutes
        /// </summary>
        /// <param name="minutes">
        ///  The number of minutes the application should be locked
        /// </param>               
        public void LockSba(int minutes)
        {            
            try
            {
                DateTime unlockTime = DateTime.MaxValue;
                if (minutes != UntilReboot)
                {
                    unlockTime = DateTime.Now + new TimeSpan(0, minutes, 0);
                }
                _sessionData.SessionStartTimeStamp = DateTime.Now.Ticks;
                _sessionData.SessionUnlockTimeStamp = unlockTime.Ticks;
                _saveData();

                MessagesId msgId;

                SeverityLevel appSeverityLevel;
                if (_messages != null && (minutes > 0 || minutes == UntilReboot))
                {
                    appSeverityLevel = SeverityLevel.Blocking;
                    if (minutes != UntilReboot) 
                        msgId = MessagesId.MessagePasswordLock;
                    else 
                        msgId = MessagesId.MessagePasswordLockReboot;

                    var msg = new SbaMessage
                                  {                                      
                                      ApplicationName = GlobalApplicationInfo.ProductName,
                                      ApplicationId = ServiceManager.ApplicationId,
                                      EventTitle = string.Format(LocalizedMessages.GetMessage(msgId),
                                                    GlobalApplicationInfo.ProductName),
                                      Message = "",
                                      EventId = (int) msgId,
                                      ApplicationSeverityLevel = appSeverityLevel,
                                      EventSeverityLevel = appSeverityLevel,
                                      Timestamp = DateTime.Now,
                                      UnlocalizedEventTitle =
                                          string.Format(LocalizedMessages.GetUnlocalizedMessage(msgId),
                                                        GlobalApplicationInfo.NonLocalizedProductName),
                                      UnlocalizedMessage = "",
                                      UnlocloalizedApplicationName = GlobalApplicationInfo.NonLocalizedProductName,
                                  };

                    _messages.AddMessage(msg);
                    _isLocked = true;
                }

            }
            catch (Exception)
            {
            }
            CheckSessionLocked();
        }

        /// <summary>        
        /// Sets the sessionStarttimeStamp and the sessionUnloclTimeStamp to zero and resets
        /// the number of invalid password attempts.        
        /// </summary>
        public void CloseSession()
        {            
            try
            {
                _sessionData.SessionStartTimeStamp = 0;
                _sessionData.SessionUnlockTimeStamp = 0;
                _sessionData.NumAttempts = 0;
                _saveData();
            }
            catch (Exception)
            {                
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Checks if the application is locked, and if so throws a SessionLockedException with an
        /// appropriate message.
        /// </summary>
        private void CheckSessionLocked()
        {            
            MessagesId msgId;            
            if (DateTime.Now.Ticks < _sessionData.SessionUnlockTimeStamp)
            {
                if (_sessionData.NumAttempts < (int)NumReattempts.MaxInvalidPwdAttempts)
                    msgId = _msgLocked;                
                else
                    msgId = _msgLockedReboot;                

                throw new SBASessionLockedException(msgId);
            }
            else
            {
                if (_isLocked)
                {
                    _messages.AddMessageWithProductNameAsTitle(default(MessagesId),
                                                      default(MessagesId), SeverityLevel.None,
                                                      SeverityLevel.Normal);

                    _isLocked = false;
                }
            }
        }       

        /// <summary>
        /// Event handler for when the windows session ends, and the user forces a shut down.       
        /// Closes the session to allow new password change.
        /// </summary>
        /// <param name="sender">Object that sends the event</param>
        /// <param name="e">System session ended event args</param>
        public void SystemEventsSystemSessionEnded(object sender, SessionEndedEventArgs e)
        {            
            if (e.Reason == SessionEndReasons.SystemShutdown)
                try
                {                    
                    CheckSessionLocked();
                }
                catch (SBASessionLockedException exception)
                {                    
                    if(exception.EventId == MessagesId.MessagePasswordLockReboot 
                        || exception.EventId == MessagesId.MessageSecurityAnswerReboot)
                    CloseSession();
                }
        }
        #endregion
    }
}
