using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ServiceProcess;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Utils;
using System.Security;

namespace Intel.SBA.Common.Contracts
{
    /// <summary>
    /// Instantiates and registers MefWmiExportProvider. Allows WMI providers to initialize MEF.
    /// </summary>
    class MefWmiAdapter
    {
        /// <summary>
        /// Initializes MefWmiAdapter.
        /// </summary>
        /// <param name="exportProvider">MEF ExportProvider from which WMI instances will take imports from.</param>
        /// <exception cref="System.ArgumentNullException">Thrown if "exportProvider" is null.</exception>
        /// <exception cref="System.InvalidOperationException">Thrown if "Initialize" is called more than once.</exception>
        public static void Initialize(CompositionContainer exportProvider)
        {
            if (exportProvider == null)
                throw new ArgumentNullException("exportProvider");

            if (_exportProvider != null)
                throw new InvalidOperationException("Initialize may not be called twice.");

            _exportProvider = exportProvider;
        }

        /// <summary>
        /// Fills the target's [Import] members from the stored container; throws if Initialize has
        /// not run yet.
        /// </summary>
        public static void SatisfyImportsOnce<T>(WmiImportedBase<T> compositionTarget) where T : class
        {
            if (_exportProvider == null)
                throw new InvalidOperationException("MefWmiAdapter not yet initialized.");

            try
            {
                AttributedModelServices.SatisfyImportsOnce(_exportProvider, compositionTarget);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static CompositionContainer _exportProvider;
    }
}
