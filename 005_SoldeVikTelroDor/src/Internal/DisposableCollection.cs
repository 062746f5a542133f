/*
 * Collects disposables so they can be disposed together; the list is created lazily on the first
 * Add.
 */
using System;
using System.Collections.Generic;
using log4net;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DisposableCollection : IDisposable
    {
        List<IDisposable>? _items;
        public void Add(IDisposable a)
        {
            if ((_items == null))
                _items = [];
            _items.Add(a);
        }

        public void Clear()
        {
            if (((_items == null))) return;
            foreach (var item in _items)
                item.Dispose();
            // Emptying the list after disposal keeps a later Clear or Dispose from disposing the
            // same items again, and leaves the collection reusable.
            _items.Clear();
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
