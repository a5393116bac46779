using System;
using System.ComponentModel.Composition;

namespace Intel.SBA.Common.Contracts
{
    /// <summary>
    /// Identifies a WMI class that should be registered with WMI.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class WmiMefExportAttribute : ExportAttribute
    {
        public WmiMefExportAttribute() { }
    }
}
