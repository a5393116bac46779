namespace Intel.SBA.PCHealthCenter.Common
{
    /// <summary>
    /// Raised by a task when its schedule, program or result changed.
    /// </summary>
    public delegate void TaskUpdateEvent(string taskName);
}
