namespace SbaCustomized
{
    /// <summary>
    /// The value is the index of the status image: check, warn, error, info.
    /// </summary>
    public enum ProgressMessageType
    {
        Verbose,
        Warning,
        Error,
        Info
    }
}
