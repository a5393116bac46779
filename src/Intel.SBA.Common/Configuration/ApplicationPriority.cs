using System;

namespace Intel.SBA.Common.Configuration
{
    /// <summary>
    /// One application's place in a priority order; lists of these sort by Priority.
    /// </summary>
    public class ApplicationPriority : IComparable
    {
        public Guid ApplicationGUID { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// A null argument sorts before this.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;
            return Priority.CompareTo(((ApplicationPriority)obj).Priority);
        }
    }
}
