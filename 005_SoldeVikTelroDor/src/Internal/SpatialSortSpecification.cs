/*
 * Adds a SpatialSortOrder, held in SortMethod, to the field name and sort order.
 */
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal sealed class SpatialSortSpecification : SortSpecification
{
	public SpatialSortOrder SortMethod { get; set; }

	public SpatialSortSpecification()
	{
	}
}
