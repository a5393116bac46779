/*
 * MEF catalog that runs SafeCode checks on each given assembly before adding it. For each path it
 * loads the assembly for reflection only, compares its strong name with this assembly's, and
 * validates the signatures of its referenced assemblies against the application base directory; it
 * then adds an AssemblyCatalog for the file to an inner AggregateCatalog. A failed check, or any
 * exception in the loop, is passed to SafeCode.TestSafeCode together with the static OnError
 * callback. Parts and GetExports forward to the aggregate.
 */
using System;
using System.IO;
using System.Reflection;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.Hosting;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Intel.SBA.Common;
using Intel.SBA.Utils;

namespace Intel.SBA.Security.Authenticode
{
    public class SignedCatalog : ComposablePartCatalog
    {
        const bool TestSafeCode = true;
        public static Action<string, string> OnError { private get; set; }

        readonly AggregateCatalog _aggregateCatalog = new AggregateCatalog();

        public SignedCatalog(IEnumerable<string> assemblies)
        {
            var logger = SbaLogger.Instance;

            // With a trailing separator, as in "C:\App\", GetDirectoryName returns the folder
            // itself, "C:\App".
            var baseDirectoryPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);

            var scsAssemblyName = Assembly.GetExecutingAssembly().GetName();
            var sc = new SafeCode();
            try
            {
                foreach (var file in assemblies)
                {
                    // ReflectionOnlyLoadFrom reads metadata without running the assembly's code,
                    // so the checks happen before anything from it executes; the AssemblyCatalog
                    // below loads it for use.
                    var assembly = Assembly.ReflectionOnlyLoadFrom(file);
                    if (!SafeCode.StrongNameMatch(assembly.GetName(), scsAssemblyName))
                    {
                        sc.TestSafeCode(false, OnError);
                    }

                    logger.Info("*** VALIDATING: '" + assembly.FullName + "' @ '" + baseDirectoryPath + "'");

                    logger.Info(Environment.NewLine + sc.Log);
                    var scsValid = sc.ValidateReferencedAssembliesSignature(assembly, baseDirectoryPath);
                    if (!scsValid)
                    {
                        sc.TestSafeCode(false, OnError);
                    }
                    logger.Info("*** VALID: " + assembly.FullName);

                    // Added after both checks for this file have run; an exception anywhere in the
                    // loop skips this file and every later one.
                    _aggregateCatalog.Catalogs.Add(new AssemblyCatalog(file));
                }
            }
            catch (Exception ex)
            {
                sc.TestSafeCode(false, OnError);
            }
        }

        /// <summary>
        /// Both overrides forward to the aggregate, so this catalog exposes the union of the added
        /// assembly catalogs.
        /// </summary>
        public override IQueryable<ComposablePartDefinition> Parts
        {
            get { return _aggregateCatalog.Parts; }
        }

        public override IEnumerable<Tuple<ComposablePartDefinition, ExportDefinition>> GetExports(ImportDefinition definition)
        {
            return _aggregateCatalog.GetExports(definition);
        }
    }
}
