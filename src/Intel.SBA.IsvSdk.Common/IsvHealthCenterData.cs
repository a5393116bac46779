using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Intel.SBA.IsvSdk.Common
{
    [Serializable]
    public class IsvHealthCenterData
    {
        /// <summary>
        /// Property that contains all tasks data associated with a company
        /// </summary>
        public List<IsvTaskData> TasksData { get; set; }

        public IsvHealthCenterData()
        {
            // Starts empty so a request without tasks serializes and validates as an empty list.
            TasksData = new List<IsvTaskData>();
        }
    }    
}
