/*
 * Searches an IList in index order. Each item goes through the value retriever, the predicate is
 * tested on the retrieved value, and each match is yielded with its index, value and item. Results
 * are produced lazily, so FindItem stops at the first match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ItemSearchAdapter : IItemSearchControl
{
    private IList _items;

    public ItemSearchAdapter(IList items)
    {
        _items = items;
    }

    public IList Items { get => _items; set => _items = value; }

    /// <summary>
    /// Returns the matching item rather than its retrieved value, or null when nothing matches.
    /// </summary>
    public object FindItem(Predicate<object> predicate, IValueRetriever valueRetriever)
      => FindItems(predicate, valueRetriever).FirstOrDefault() is { } result ? result.Item : null;

    public IEnumerable<IItemSearchResult> FindItems(Predicate<object> predicate, IValueRetriever valueRetriever)
    {
        // Count is reread on every pass, so the list is read as it stands while the results are
        // enumerated.
        for (var i = 0; i < _items.Count; i++)
        {
            var item = _items[i];
            var value = valueRetriever.GetValue(item);
            if (!predicate(value)) continue;
            yield return new SearchResult2(i, value, item);
        }
    }

    /// <summary>
    /// Only the constructor assigns these properties; the setters are private.
    /// </summary>
    internal class SearchResult2 : IItemSearchResult
    {
        public SearchResult2(int index, object value, object item)
        {
            Index = index;
            Value = value;
            Item = item;
        }

        public int Index { get; private set; }
        public object Value { get; private set; }
        public object Item { get; private set; }
    }
}
