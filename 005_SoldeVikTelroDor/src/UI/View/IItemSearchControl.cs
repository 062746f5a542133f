/*
 * Searches items with a predicate and an IValueRetriever; FindItem returns one object, and
 * FindItems returns a sequence of IItemSearchResult.
 */
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI.View
{
	public interface IItemSearchControl
	{
		object FindItem(Predicate<object> match, IValueRetriever valueRetriever);
		IEnumerable<IItemSearchResult> FindItems(Predicate<object> match, IValueRetriever valueRetriever);
	}
}
