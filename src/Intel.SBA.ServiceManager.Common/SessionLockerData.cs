/*
 * Holds a session's start and unlock times as DateTime ticks, plus its count of invalid attempts.
 */
namespace Intel.SBA.ServiceManager.Common
{
    public class SessionLockerData
    {
        public long SessionStartTimeStamp { get; set; }
        public long SessionUnlockTimeStamp { get; set; }
        public int NumAttempts { get; set; }
    }
}
