/*
 * Adds a nullable ListSortDirection to IComparer, so a comparer can also hold no direction.
 */
using System.Collections;
using System.ComponentModel;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
	public interface IGridViewColumnComparer : IComparer
	{
		ListSortDirection? Direction { get; set; }
	}
}
