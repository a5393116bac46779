/*
 * Tracks a severity level per key and reports the highest level among keys that are not ignored.
 * The two-argument Set and Clear drop a key when given None, so only the three-argument Set stores
 * None.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Intel.SBA.ServiceManager.Common
{
    public class SeverityStateBookkeeper<T>
    {
        private readonly Dictionary<T, EventState> _states;

        public Dictionary<T, EventState> States
        {
            get { return _states; }
        }
        public SeverityStateBookkeeper()
        {
            _states = new Dictionary<T, EventState>();
        }

        public void Set(T key, SeverityLevel value)
        {
            if (value == SeverityLevel.None)
            {
                // Clearing a missing key does nothing.
                if (_states.ContainsKey(key))
                    _states.Remove(key);
                return;
            }
            _states[key] = new EventState { SeverityLevel = value, Ignore = false };
        }
        public void Set(T key, SeverityLevel value, bool ignore)
        {
            _states[key] = new EventState { SeverityLevel = value, Ignore = ignore };
        }
        /// <summary>
        /// A key that has no entry reads as None.
        /// </summary>
        public SeverityLevel Get(T key)
        {

            if (!_states.ContainsKey(key))
                return SeverityLevel.None;
            return _states[key].SeverityLevel;
        }

        public bool Contains(T key)
        {
            return _states.ContainsKey(key);
        }

        public void Clear(T key)
        {
            Set(key, SeverityLevel.None);
        }

        public void ClearAll()
        {
            _states.Clear();
        }

        public SeverityLevel State
        {
            get
            {
                // Takes the maximum by the enum's underlying value. With A at Normal and B ignored
                // at Blocking, State is Normal; when every key is ignored, it is None.
                if (_states.Count != 0 && _states.Where(p => !p.Value.Ignore).Count() != 0)
                {
                    return _states.Where(p => !p.Value.Ignore).Max(pair => pair.Value.SeverityLevel);
                }
                return SeverityLevel.None;
                        
            }

        }

        /// <summary>
        /// The key must already exist, or the dictionary indexer throws KeyNotFoundException.
        /// </summary>
        public void Ignore(T key, bool ignore)
        {
            _states[key] = new EventState {SeverityLevel = _states[key].SeverityLevel, Ignore = ignore};
        }
    }
}
