using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;

namespace Intel.SBA.Security.Authenticode
{
    /// <summary>
    /// Tamper check for plug-in assemblies: an assembly must carry the same strong name as this
    /// library, and each assembly it references from the program's folder must carry the strong
    /// name its reference asks for. What fails is refused.
    /// </summary>
    public class SafeCode
    {
        private readonly StringBuilder _log = new StringBuilder();

        public string Log
        {
            get { return _log.ToString(); }
        }

        /// <summary>
        /// True when both names carry the same, non-empty public key token.
        /// </summary>
        public static bool StrongNameMatch(AssemblyName name, AssemblyName expected)
        {
            byte[] token = name.GetPublicKeyToken();
            byte[] expectedToken = expected.GetPublicKeyToken();
            return token != null && token.Length > 0 && expectedToken != null && token.SequenceEqual(expectedToken);
        }

        public bool ValidateReferencedAssembliesSignature(Assembly assembly, string baseDirectoryPath)
        {
            bool valid = true;
            foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
            {
                string file = Path.Combine(baseDirectoryPath, reference.Name + ".dll");
                if (!File.Exists(file))
                    continue;
                bool match = StrongNameMatch(AssemblyName.GetAssemblyName(file), reference);
                _log.AppendLine((match ? "valid: " : "INVALID: ") + file);
                valid &= match;
            }
            return valid;
        }

        /// <summary>
        /// Reports code that failed the check through onError and refuses it with a
        /// SecurityException.
        /// </summary>
        public void TestSafeCode(bool isSafe, Action<string, string> onError)
        {
            if (isSafe)
                return;
            const string message = "An assembly failed the code signature check and was not loaded.";
            _log.AppendLine(message);
            if (onError != null)
                onError("Security", message);
            throw new SecurityException(message);
        }
    }
}
