namespace Intel.SBA.Utils
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Utility file used to installl .NET assemblies that are used by the sba platform
    /// </summary>
    public static class SBA_InstallerHelper
    {
        /// <summary>
        /// The assembly folder.
        /// </summary>
        internal static readonly string AssemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// Install the specified assemblies using installutil.exe
        /// </summary>
        /// <param name="assemblies">
        /// List of assemblies to register
        /// </param>
        public static void InstallUtils(string[] assemblies)
        {
            // GetRuntimeDirectory ends with a separator, so plain concatenation gives a full path
            // to the tool.
            string installutilPath = RuntimeEnvironment.GetRuntimeDirectory() + "InstallUtil.exe";

            foreach (var assemblyName in assemblies)
            {
                var assemblyPath = AssemblyFolder + Path.DirectorySeparatorChar + assemblyName;
                // The path is quoted so that a folder name with spaces still reaches the tool as
                // one argument.
                string arguments = "/f " + "\"" + assemblyPath + "\"";
                // Assemblies run one at a time in array order. A failing one throws out of the
                // loop, and the rest are not registered.
                StartProcess(installutilPath, arguments);
            }
        }

        /// <summary>
        /// Start a executable as a process
        /// </summary>
        /// <param name="filename">
        /// Filename to run
        /// </param>
        /// <param name="arguments">
        /// Arguments to the file to run
        /// </param>
        public static void StartProcess(string filename, string arguments)
        {
            // Output redirection requires UseShellExecute to be false.
            ProcessStartInfo processStartInfo = new ProcessStartInfo(filename, arguments)
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            Process process = new Process
            {
                StartInfo = processStartInfo
            };
            process.Start();
            // The output is drained first, so a tool that writes more than the pipe holds is not
            // blocked; this blocks until the tool exits. No timeout is set.
            process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            int exitCode = process.ExitCode;

            // Any nonzero exit code is treated as failure and raises an exception with no message.
            if (exitCode != 0)
            {
                throw new Exception();
            }
        }
    }
}
