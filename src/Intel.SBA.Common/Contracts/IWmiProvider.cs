namespace Intel.SBA.Common.Contracts
{
    /// <summary>
    /// Base WMI instrumented class interface.
    /// </summary>
    public interface IWmiProvider
    {
        /// <summary>
        /// Name of the WMI class being provided for.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Implement WMI registration, made necessary for Mef integration.
        /// </summary>
        void Register();

        /// <summary>
        /// Implement WMI unregistration, made necessary for Mef integration.
        /// </summary>
        void Unregister();
    }
}
