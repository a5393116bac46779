using System;
using System.Windows.Forms;

namespace SbaCustomized
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new CabCreator());
        }

        /// <summary>
        /// Nothing turns IgnoreCabSignature on, so the cab signature check stays in force.
        /// </summary>
        internal static RunTimeSettings GetRunTimeSettings()
        {
            return new RunTimeSettings();
        }
    }

    internal class RunTimeSettings
    {
        public bool IgnoreCabSignature { get; }
    }
}
