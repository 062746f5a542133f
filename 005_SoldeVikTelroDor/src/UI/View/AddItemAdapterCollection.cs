/*
 * Presents a source sequence with one extra item placed before or after it, as a Freezable that
 * WPF bindings can enumerate. Enumeration reads the three dependency properties on every pass
 * instead of caching items. Changing Source moves the change subscription from the old source to
 * the new one and raises per-item Remove events, then per-item Add events. Source change events
 * are forwarded with indices shifted past a leading extra item, and setting AdditionalItem raises
 * its own Add, Remove or Replace event.
 */
namespace SoldeVik.TelroDor.UI.View
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;

    public class AddItemAdapterCollection : Freezable, IEnumerable, INotifyCollectionChanged, IDisposable
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("",
                     typeof(IEnumerable),
                     typeof(AddItemAdapterCollection),
                     new PropertyMetadata(OnSourceChanged));

        public static readonly DependencyProperty AdditionalItemProperty =
            DependencyProperty.Register("",
                     typeof(object),
                     typeof(AddItemAdapterCollection),
                     new PropertyMetadata(OnAdditionalItemChanged));

        /// <summary>
        /// Defaults to First, so the extra item leads unless this is set otherwise.
        /// </summary>
        public static readonly DependencyProperty AdditionalItemPositionProperty =
            DependencyProperty.Register("",
                     typeof(AdditionalItemPosition),
                     typeof(AddItemAdapterCollection),
                     new PropertyMetadata(AdditionalItemPosition.First));

        public IEnumerable Source
        {
            get => (IEnumerable)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public object AdditionalItem
        {
            get => GetValue(AdditionalItemProperty);
            set => SetValue(AdditionalItemProperty, value);
        }

        public AdditionalItemPosition AdditionalItemPosition
        {
            get => (AdditionalItemPosition)GetValue(AdditionalItemPositionProperty);
            set => SetValue(AdditionalItemPositionProperty, value);
        }

        /// <summary>
        /// Yields AdditionalItem first or last according to the position, skipping it when null,
        /// with the Source items in between; a null Source yields only the extra item. Each call
        /// re-reads the properties, so the result reflects their current values.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if (AdditionalItemPosition == AdditionalItemPosition.First && AdditionalItem != null)
            {
                yield return AdditionalItem;
            }

            if (Source != null)
            {
                foreach (var item in Source)
                {
                    yield return item;
                }
            }

            if (AdditionalItemPosition == AdditionalItemPosition.Last && AdditionalItem != null)
            {
                yield return AdditionalItem;
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Runs after the property has changed. Every old item is reported removed before any new
        /// item is reported added, so listeners see the collection emptied and refilled. A source
        /// that does not implement INotifyCollectionChanged becomes null in these casts, so no
        /// per-item events are raised for it.
        /// </summary>
        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var collection = (AddItemAdapterCollection)d;
            var oldSource = e.OldValue as INotifyCollectionChanged;
            var newSource = e.NewValue as INotifyCollectionChanged;

            if (oldSource != null)
            {
                oldSource.CollectionChanged -= collection.OnSourceCollectionChanged;
            }
            collection.NotifyItemsChanged(oldSource as IEnumerable, NotifyCollectionChangedAction.Remove);

            if (newSource != null)
            {
                newSource.CollectionChanged += collection.OnSourceCollectionChanged;
            }
            collection.NotifyItemsChanged(newSource as IEnumerable, NotifyCollectionChangedAction.Add);
        }

        private static void OnAdditionalItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var collection = (AddItemAdapterCollection)d;
            // Counts by enumerating the adapter, which already reflects the new AdditionalItem
            // value. For Last, the count minus one is the item's index: two source items plus the
            // extra give 3, so the index is 2.
            var index = collection.OfType<object>().Count();

            if (collection.AdditionalItemPosition == AdditionalItemPosition.First)
            {
                index = 0;
            }
            else
            {
                index--;
            }

            // Only the null-to-value, value-to-null and value-to-value cases raise an event; null
            // to null raises nothing.
            if (e.NewValue == null && e.OldValue != null)
            {
                collection.OnCollectionChanged(
                    new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Remove, e.OldValue, index));
            }
            else if (e.NewValue != null && e.OldValue == null)
            {
                collection.OnCollectionChanged(
                    new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Add, e.NewValue, index));
            }
            else if (e.NewValue != null && e.OldValue != null)
            {
                collection.OnCollectionChanged(
                    new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Replace, e.NewValue, e.OldValue, index));
            }
        }
        
        private int GetAdditionalItemsCount()
        {
            return AdditionalItem != null
                       ? 1
                       : 0;
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int index;

            // Source indices are shifted by one when a non-null extra item precedes them, so a
            // source insert at 0 is reported at 1. With the extra item last, no shift is needed.
            var bias = AdditionalItemPosition == AdditionalItemPosition.First
                           ? GetAdditionalItemsCount()
                           : 0;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action, e.NewItems[0], e.NewStartingIndex + bias));
                    break;

                case NotifyCollectionChangedAction.Remove:
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action, e.OldItems[0], e.OldStartingIndex + bias));
                    break;

                case NotifyCollectionChangedAction.Replace:
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action, e.NewItems[0], e.OldItems[0], e.NewStartingIndex + bias));
                    break;

                case NotifyCollectionChangedAction.Move:
                    // The Move constructor takes the new index before the old one, so the old
                    // index is computed separately.
                    index = e.OldStartingIndex + bias;
                    
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action, e.NewItems[0], e.NewStartingIndex + bias, index));
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // Reset carries no items or indices, so it passes through with no shift.
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(e.Action));
                    break;
            }
        }

        private void NotifyItemsChanged(IEnumerable items, NotifyCollectionChangedAction action)
        {
            if (items == null)
            {
                return;
            }

            // Starts just after a leading extra item. Adds advance the index so items land in
            // order, e.g. a and b at 1 and 2 when the extra item is first. Removes keep the index
            // fixed because each removal shifts the next item into the same slot.
            var index = AdditionalItemPosition == AdditionalItemPosition.First
                            ? GetAdditionalItemsCount()
                            : 0;

            foreach (var item in items)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index));

                if (action == NotifyCollectionChangedAction.Add)
                {
                    index++;
                }
            }
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Copying the delegate before testing it avoids invoking null if the last handler
            // detaches between the check and the call.
            var handler = CollectionChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches from the current Source only; a source replaced earlier was already detached in
        /// OnSourceChanged.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                var source = Source as INotifyCollectionChanged;
                if (source != null)
                {
                    source.CollectionChanged -= OnSourceCollectionChanged;
                }
            }
        }

        /// <summary>
        /// Freezable calls this factory to create the new instance when cloning.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new AddItemAdapterCollection();
        }
    }
}
