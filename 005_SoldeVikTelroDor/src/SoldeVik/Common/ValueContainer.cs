/*
 * Holds one value that can be absent, with an explicit flag separating "never set or reset" from a
 * stored default. Reads and writes lock on the instance.
 */
namespace SoldeVik.Common
{
    using System;
    public class ValueContainer<TValue>
    {
        public ValueContainer()
        {
        }

        /// <summary>
        /// Counts as set even when `value` is the type's default.
        /// </summary>
        public ValueContainer(TValue value)
        {
            Value = value;
        }
        public bool HasValue { get { return rewHasValue; } }

        private TValue rewValue;
        private bool rewHasValue;
        public TValue Value
        {
            get
            {
                // Reading before any set, or after `Reset`, throws instead of returning a default.
                lock (this)
                {
                    if (rewHasValue == false)
                        throw new Exception("");
                    return rewValue;
                }
            }
            set
            {
                lock (this)
                {
                    rewValue = value;
                    rewHasValue = true;
                }
            }
        }

        public void Reset()
        {
            lock (this)
            {
                rewValue = default(TValue);
                rewHasValue = false;
            }
        }
        /// <summary>
        /// Returns false and yields `default(TValue)` when no value is held, so callers can avoid
        /// the exception thrown by `Value`.
        /// </summary>
        public bool TryGetValue(out TValue value)
        {
            lock (this)
            {
                if (rewHasValue)
                    value = rewValue;
                else
                    value = default(TValue);
            }
            return rewHasValue;
        }
    }
}
