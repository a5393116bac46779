using System.ComponentModel.Composition;
using System.Windows;

namespace Intel.SBA.Common.UI.Contracts
{
    /// <summary>
    /// Exports an application's ResourceDictionary (its view-model-to-view templates) to MEF under
    /// the ApplicationResources contract name.
    /// </summary>
    public class ApplicationResourcesAttribute : ExportAttribute
    {
        public const string ContractNameAttribute = "ApplicationResources";

        public ApplicationResourcesAttribute()
            : base(ContractNameAttribute, typeof(ResourceDictionary))
        { }
    }
}
