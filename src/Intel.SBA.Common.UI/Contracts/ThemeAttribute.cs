/*
 * Marks a class as a MEF export under the theme contract name, typed as ResourceDictionary so
 * importers receive it as a set of resources.
 */
using System.ComponentModel.Composition;
using System.Windows;

namespace Intel.SBA.Common.UI.Contracts
{
    public class ThemeAttribute : ExportAttribute
    {
        public const string ContractNameAttribute = "ThemeResource";

        public ThemeAttribute()
            : base(ContractNameAttribute, typeof(ResourceDictionary))
        { }
    }
}
