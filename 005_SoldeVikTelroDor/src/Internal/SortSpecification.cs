/*
 * Holds a field name and the SortOrder to sort it by.
 */
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal class SortSpecification
{
	public SortOrder SortOrder { get; set; }

	public string FieldName { get; set; }

	public SortSpecification()
	{
	}
}
