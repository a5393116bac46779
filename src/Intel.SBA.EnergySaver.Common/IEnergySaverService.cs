/*
 * Service contract for loading the current or default schedule and saving an edited one, plus the
 * configuration object these calls pass.
 */
using System.Collections.Generic;
namespace Intel.SBA.EnergySaver.Common
{
    public interface IEnergySaverService
    {
        EnergySaverConfiguration Load();
        EnergySaverConfiguration LoadDefaults();
        void Save(EnergySaverConfiguration configuration);
    }

    public class EnergySaverConfiguration
    {
        public IEnumerable<EnergySaverConfigurationItem> Items { get; set; }
        public bool IsConfigured { get; set; }
        public int TimeOfDayMinuteIncrements { get; set; }
    }
}
