using System;
using System.Linq;
using System.Xml.Serialization;

namespace Intel.SBA.IsvSdk.Common
{
    /// <summary>
    /// This class is used to pass data from ISV to backend
    /// </summary>
    [Serializable]
    public class ApplicationRegistrationRequest
    {
        [XmlElement("IsvHealthCenterData")]
        public IsvHealthCenterData IsvHealthCenterData { get; set; }
        [XmlElement("IsvSwMonitorData")]
        public IsvSwMonitorData IsvSwMonitorData { get; set; }
        [XmlElement("Carousel")]
        public IsvCarouselApplication Carousel { get; set; }

        //can be used for Support handling down the road
        [XmlElement("PublicKey")]
        public string PublicKey { get; set; }

        /// <summary>
        /// Every section starts non-null and empty, so validators can read Count and Empty without
        /// null checks.
        /// </summary>
        public ApplicationRegistrationRequest()
        {
            IsvHealthCenterData = new IsvHealthCenterData();
            IsvSwMonitorData = new IsvSwMonitorData();
            Carousel = new IsvCarouselApplication();
        }
    }    
}
