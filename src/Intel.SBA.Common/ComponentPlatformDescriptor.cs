using System;
using System.Collections.Generic;
using Intel.SBA.Utils;

namespace Intel.SBA.Common
{
    public enum Platform
    {
        Undefined,
        Sbt,
        CloverTrail,
        Dev,
        DevSbt
    }

    public enum PlatformFeature
    {
        Undefined,
        ConnectedStandby,
        LmsService
    }

#if COMMON_INTERNAL
    internal interface IPlatformFeatureManager
#else
    public interface IPlatformFeatureManager
#endif
    {
        bool HasFeature(PlatformFeature feature);
        Platform MyPlatform { get; }
    }

    public class PlatformFeatureManager : IPlatformFeatureManager
    {
        private Platform _platform;
        private Dictionary<PlatformFeature, bool> _features;

        private static volatile IPlatformFeatureManager _instance = null;
        private static readonly Object SyncObject = new Object();
        private static readonly SbaLogger Logger = SbaLogger.Instance;


        public static IPlatformFeatureManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncObject)
                    {
                        if (_instance == null)
                            _instance = new PlatformFeatureManager();
                    }
                }
                return _instance;
            }
        }

        private PlatformFeatureManager()
        {
            _features = new Dictionary<PlatformFeature, bool>();
            DiscoverPlatform();
            DiscoverPlatformFeatures();
        }

        public Platform MyPlatform
        {
            get
            {
                return _platform;
            }
        }

        public bool HasFeature(PlatformFeature feature)
        {
            if (_features.ContainsKey(feature) == false)
            {
                return false;
            }
            
            return _features[feature];
        }

        public override string ToString()
        {
            string toReturn = "Platform: " + PlatformToString(MyPlatform) + ", Platform features: ";
            bool first = true;
            foreach(KeyValuePair<PlatformFeature, bool> f in _features)
            {
                if (f.Value)
                {
                    if (!first)
                        toReturn = toReturn + ", ";
                    toReturn = toReturn + FeatureToString(f.Key);
                }

                first = false;
            }

            return toReturn;
        }

        private string FeatureToString(PlatformFeature f)
        {
            switch (f)
            {
                case PlatformFeature.ConnectedStandby:
                    return "ConnectedStandby";
                case PlatformFeature.LmsService:
                    return "LMS service";
                default:
                    return "No features";
            }

        }

        private string PlatformToString(Platform p)
        {
            switch (p)
            {
                case Platform.Sbt:
                    return "Sbt";
                case Platform.CloverTrail:
                    return "CloverTrail";
                case Platform.Dev:
                    return "Dev";
                case Platform.DevSbt:
                    return "DevSbt";
                default:
                    return "No platform";
            }
        }

        /// <summary>
        /// Currently it only returns Sbt as the platform.
        /// </summary>
        private void DiscoverPlatform()
        {
            // For now, simplification: Sbt platform is the only choice.
            _platform = Platform.Undefined;
            _platform = Platform.Sbt;
            return;
        }

        /// <summary>
        /// It currently doesn't add any features.
        /// </summary>
        private void DiscoverPlatformFeatures()
        {
            // For now, simplification: Sbt platform has no platform features.
            return;
        }
    }
}
