/*
 * InheritedExport makes every implementer a MEF export of IRunable.
 */
using System.ComponentModel.Composition;

namespace Intel.SBA.Common.Contracts
{
    [InheritedExport]
    public interface IRunable
    {
        void Run();
    }
}
