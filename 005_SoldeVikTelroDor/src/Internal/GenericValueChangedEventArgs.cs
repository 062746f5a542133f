using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// EventArgs carrying the old and the new value of a change.
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    internal sealed class GenericValueChangedEventArgs<T0> : EventArgs
    {
        public readonly T0 OldValue;
        public readonly T0 NewValue;

        public GenericValueChangedEventArgs(T0 oldValue, T0 newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
