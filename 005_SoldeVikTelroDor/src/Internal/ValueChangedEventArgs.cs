using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// EventArgs carrying the old and the new value of a change.
    /// </summary>
    internal sealed class ValueChangedEventArgs : EventArgs
    {
        public readonly object OldValue;
        public readonly object NewValue;

        public ValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
