/*
 * Picks the item index to highlight for a search, through a virtual method that subclasses may
 * override.
 */
using System.Collections;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Supplies the behavior to highlight searched words
    /// </summary>
    public class HighlightBehavior : IHighlightBehavior
    {
        public virtual int FindHighlightedIndex(string searchText, IList filteredItems, IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode)
        {
            // Zero is returned for any arguments, including empty or null filteredItems.
            return 0;
        }
    }
}
