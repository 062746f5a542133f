/*
 * Maps a field's data type to a filter category: five numeric types give Numeric, String gives
 * Text, and four date and time types give Date.
 */
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.UI.ViewModels;

public static class FieldFilterTypeUtilities
{
	public static FieldFilterType GetFilterType(FieldType fieldType)
	{
		switch (fieldType)
		{
			case FieldType.SmallInteger:
			case FieldType.Integer:
			case FieldType.Single:
			case FieldType.Double:
			case FieldType.BigInteger:
				return FieldFilterType.Numeric;

			case FieldType.String:
				return FieldFilterType.Text;

			case FieldType.Date:
			case FieldType.DateOnly:
			case FieldType.TimeOnly:
			case FieldType.TimestampOffset:
				return FieldFilterType.Date;

			// Any other type falls into Other.
			default:
				return FieldFilterType.Other;
		}
	}
}
