/*
 * Declares a filter that returns matching items from an untyped list. It takes the search text,
 * the escaped items, a text search path, a TextSearchMode and an EmptySearchTextMode.
 */
using System.Collections;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI.View
{
	public interface IFilteringBehavior
	{
		IEnumerable<object> FindMatchingItems(
			string                     searchText, 
			IList                      items, 
			IEnumerable<object>        escapedItems, 
			string                     textSearchPath,
			TextSearchMode             textSearchMode, 
			EmptySearchTextMode        emptySearchTextMode);
	}
}
