using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// EventArgs carrying a single item.
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    internal sealed class ItemEventArgs<T0> : EventArgs
    {
        public ItemEventArgs(T0 item)
        {
            Item = item;
        }

        public T0 Item { get; private set; }
    }
}
