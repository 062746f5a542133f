/*
 * Event data carrying one changed item of type TOutput, given at construction and read through
 * Item.
 */
using System;

namespace SoldeVik.Common
{
    /// <summary>
    /// AGP doesn't allow to determine the type of the changed item. This addes the emmited item from <see cref="Addin.OnOutputItemsChanged(object)"/>
    /// </summary>
    /// <typeparam name="TOutput"></typeparam>
    public class OutputItemsChangedEventArgs<TOutput> : EventArgs
    {
        private TOutput item;

        public OutputItemsChangedEventArgs(TOutput item)
        {
            Item = item;
        }

        /// <summary>
        /// The setter is private, so Item cannot change after construction.
        /// </summary>
        public TOutput Item
        {
            get
            {
                return item;
            }
            private set
            {
                item = value;
            }
        }
    }
}
