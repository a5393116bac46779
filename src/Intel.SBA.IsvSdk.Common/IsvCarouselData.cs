using System.Collections.Generic;
using System.Security;

namespace Intel.SBA.IsvSdk.Common
{   
    /// <summary>
    /// This data type encapsulates all carousel information registered by Isv 
    /// </summary>
    public class IsvCarouselData
    {
        /// <summary>
        /// Starts empty so callers can add entries without a null check.
        /// </summary>
        public List<IsvCarouselApplication> CarouselApplications { get; set; }

        public IsvCarouselData()
        {
            CarouselApplications = new List<IsvCarouselApplication>();
        }
    }
}
