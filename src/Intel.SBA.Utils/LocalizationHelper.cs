/*
 * Supplies fixed lists of culture names and resource assembly file names, plus the current
 * thread's culture name.
 */
using System.Collections.Generic;
using System.Threading;

namespace Intel.SBA.Utils
{
    public class LocalizationHelper
    {
        public static List<string> SupportedLanguages
        {
            // A new list is built on every read, so a caller that changes it affects no one else;
            // CreateServiceRootDataFolder makes one subfolder per entry.
            get
            {
                return new List<string> { "en-US", "de-DE", "es-ES", "fr-FR", "id-ID", "it-IT", "ja-JP", "ko-KR", "pl-PL", "pt-BR", "ru-RU", "th-TH", "tr-TR", "zh-CN", "zh-HK" };
            }
        }

        public static List<string> ResourcesAssemblies
        {
            get
            {
                return new List<string> { "Intel.SBA.Common.UI.resources.dll", "Intel.SBA.Utils.resources.dll" };
            }
        }

        public static string GetCurrentLanguage
        {
            get
            {
                return Thread.CurrentThread.CurrentCulture.Name;
            }
        }
    }
}
