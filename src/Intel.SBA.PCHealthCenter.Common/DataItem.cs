using Intel.SBA.ServiceManager.Common;

namespace Intel.SBA.PCHealthCenter.Common
{
    /// <summary>
    /// Represents a category of a specified type and its <see cref="EventState"/>.
    /// </summary>
    public class DataItem
    {
        /// <summary>
        /// The category-type pair
        /// </summary>
        public string Key;

        /// <summary>
        /// State representing <see cref="EventState"/>
        /// </summary>
        public EventState Value;

        #region CTOR

        /// <summary>
        /// Create a category of a specified type and its <see cref="EventState"/> instance
        /// </summary>
        /// <param name="key">The category of a specified type</param>
        /// <param name="value">The state <see cref="EventState"/></param>
        public DataItem(string key, EventState value)
        {
            this.Key = key;
            this.Value = value;
        }
        /// <summary>
        /// XmlSerializer requires a public parameterless constructor.
        /// </summary>
        public DataItem(){ }

        #endregion
    }
}
