using System;
using System.ComponentModel.Composition;
using System.Management.Instrumentation;
using System.Reflection;
using System.Security;
using System.ServiceProcess;
using Intel.SBA.Utils;
using Intel.SBA.ServiceManager.Common;
using System.Management;
using Intel.SBA.Common.Extensions;

namespace Intel.SBA.Common.Contracts
{
    /// <summary>
    /// Base class for instrumented WMI classes.
    /// </summary>
    /// <typeparam name="T">Class to export and import into.</typeparam>
    /// <remarks>
    /// Performs boimerplate initialization of MEF by:
    /// (1) initializing singleton import instances
    /// (2) implementing a singleton Factory pattern to return import instances
    /// </remarks>
    public class WmiImportedBase<T> where T : class
    {
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Filled on a throwaway instance and then copied into the static fields below.
        /// </summary>
        [Import]
        private T _imports = default(T);
        [Import]
        private ILogger _logger = default(ILogger);        //logger initialized along with [Import] class
        [Import]
        private IServiceAccess _serviceManager = default(IServiceAccess);        

        /// <summary>
        /// Gets the [Import] class instance.
        /// </summary>
        /// <value> Protected singleton value importable from WMI classes derived
        /// from WmiImportedBase.
        /// </value>
        protected static T Imports
        {
            get
            {
                InitializeMef();
                return _imported;
            }
        }

        protected static ILogger Logger
        {
            get
            {
                InitializeMef();
                return _loggerStaticHolder;
            }
        }

        protected static IServiceAccess ServiceManager
        {
            get
            {
                InitializeMef();
                return _serviceManagerStaticHolder;
            }
        }

        /// <summary>
        /// Use once to initialize the singleton.
        /// </summary>
        /// <remarks>
        /// There's no need for locking more than once during initialization.
        /// </remarks>
        private static void InitializeMef()
        {
            // Fast path without locking; only _imported is tested, so the logger and service
            // fields are written before this is seen as done.
            if (_imported != null) return;
            lock (SyncRoot)
            {
                if (_imported == null)
                {
                    // Throws when MefWmiAdapter.Initialize has not run; statics stay null and the
                    // next access tries again.
                    var instance = new WmiImportedBase<T>();
                    MefWmiAdapter.SatisfyImportsOnce(instance);
                    _loggerStaticHolder = instance._logger;
                    _serviceManagerStaticHolder = instance._serviceManager;
                    _imported = instance._imports;
                }
            }
        }

        /// <summary>
        /// Safe wrapper for WMI calls.
        /// </summary>
        protected static int SafeRunWmiTask<TResult>(Func<TResult> runMe, out TResult result, SecureString servicePassword,
            bool passwordRequired = true,
            bool serviceConfiguredRequired = true,
            bool adminRequired = true)
        {
            result = default(TResult);
            try
            {
                // Access is checked before reverting, while the caller's identity is still active.
                ServiceManager.ValidateAccess(servicePassword, passwordRequired, adminRequired, serviceConfiguredRequired);

                using (new RevertToSelfContext())
                {
                    result = runMe();
                }
            }
            catch (Exception ex)
            {
                // The field, not the Logger getter: it is null when MEF setup failed, that failure
                // being the exception reaching this point, and the getter would retry and throw.
                if(_loggerStaticHolder!=null)
                    _loggerStaticHolder.Error(ex);

                return ex.ToIntCommunicationLayerStatus();
            }
            return (int)Status.NoError;
        }
        /// <summary>
        /// Safe wrapper for WMI calls.
        /// </summary>
        protected static int SafeRunWmiTask(Action runMe, SecureString servicePassword,
            bool passwordRequired = true,
            bool serviceConfiguredRequired = true,
            bool adminRequired = true)
        {
            // Void form: runs through the typed wrapper with a discarded null result.
            object tmp;
            return SafeRunWmiTask(() =>
                                      {
                                          runMe();
                                          return null;
                                      }, out tmp, servicePassword, passwordRequired, serviceConfiguredRequired, adminRequired);
        }

        private static volatile T _imported;
        private static volatile ILogger _loggerStaticHolder;
        private static volatile IServiceAccess _serviceManagerStaticHolder;
    }

    /// <summary>
    /// Implement derived classes as instrumented WMI classes.
    /// </summary>
    /// <remarks>
    /// Derived classes need to add WMI instrumentation attributes themselves.
    /// </remarks>
    public abstract class WmiProviderBase : IWmiProvider
    {
        [Import]
        private ILogger _logger = null;
        public abstract string Name { get; }

        public virtual void Register()
        {
            try
            {
                InstrumentationManager.RegisterAssembly(Assembly.GetAssembly(GetType()));
            }
            catch (Exception ex)
            {
                // _logger comes from MEF import; without composition it is null and this line
                // throws NullReferenceException.
                _logger.Error(ex);
                throw;
            }
        }

        public virtual void Unregister()
        {
            try
            {
                InstrumentationManager.UnregisterAssembly(Assembly.GetAssembly(GetType()));
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                throw;
            }
        }
    }
}
