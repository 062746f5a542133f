/*
 * Takes the same inputs as the filtering contract but no empty-text mode, and returns an int index
 * into the filtered list instead of items.
 */
using System.Collections;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI.View
{
	public interface IHighlightBehavior
	{
		int FindHighlightedIndex(
			string              searchText, 
			IList               filteredItems,
			IEnumerable<object> escapedItems, 
			string              textSearchPath,
			TextSearchMode      textSearchMode);
	}
}
