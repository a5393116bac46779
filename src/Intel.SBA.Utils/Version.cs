namespace Intel.SBA.Utils
{
    /// <summary>
    /// Version enum.
    /// </summary>
    public enum Version
    {
        /// <summary>
        /// Earlier version.
        /// </summary>
        EarlierVersion, 

        /// <summary>
        /// Windows 7
        /// </summary>
        Windows7, 

        /// <summary>
        /// Windows 8
        /// </summary>
        Windows8
    }
}
