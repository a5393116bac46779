/*
 * Marks a class as a MEF export under one shared contract name, either with no contract type or
 * with the type the caller passes in.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;

namespace Intel.SBA.Common.UI.Contracts
{
    public class UIServiceAttribute : ExportAttribute
    {
        public const string ContractNameAttribute = "UIServiceAttribute";

        public UIServiceAttribute() 
            : base(ContractNameAttribute)
        { }

        public UIServiceAttribute(Type contractType)
            : base(ContractNameAttribute, contractType)
        { }

    }
}
