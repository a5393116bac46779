/*
 * Marks a class as a MEF export under the fixed contract name held in ContractAttributeName, with
 * no contract type given.
 */
using System.ComponentModel.Composition;
using System.Windows;

namespace Intel.SBA.Common.UI.Contracts
{
    public class ApplicationViewModelAttribute: ExportAttribute
    {
        public const string ContractAttributeName = "ApplicationViewModel";

        public ApplicationViewModelAttribute() 
            : base(ContractAttributeName)
        { }
    }
}
