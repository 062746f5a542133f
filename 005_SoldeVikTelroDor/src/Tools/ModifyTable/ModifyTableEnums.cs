/*
 * Enums for table modification: the field properties that can be changed, and the source of a
 * field's value, with localized display name and description keys.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.ModifyTable
{
	using SoldeVik.TelroDor.Tools.Tools.ModifyTable;

	/// <summary>
	/// Members from Alias to Type (0 to 21) are numbered in alphabetical order by name, and
	/// HighPrecision follows at 22.
	/// </summary>
	[Serializable]
	public enum FieldPropertyType
	{
		Alias = 0,
		Capitalization = 1,
		CoordinateSystem = 2,
		DefaultValue = 3,
		Description = 4,
		Domain = 5,
		DomainFixed = 6,
		Editable = 7,
		ErrorValue = 8,
		Expression = 9,
		GeometryType = 10,
		HasM = 11,
		HasZ = 12,
		IsManaged = 13,
		Length = 14,
		Name = 15,
		Nullable = 16,
		Precision = 17,
		Required = 18,
		Scale = 19,
		SourceField = 20,
		Type = 21,
		HighPrecision = 22,
	}

	[Serializable]
	public enum FieldValueSourceType
	{
		[LocalizedDisplayName(typeof(Resources), "FieldValueSourceType_None_DisplayName")]
		[LocalizedDescription(typeof(Resources), "FieldValueSourceType_None_Description")]
		None = 0,
		[LocalizedDisplayName(typeof(Resources), "FieldValueSourceType_Field_DisplayName")]
		[LocalizedDescription(typeof(Resources), "FieldValueSourceType_Field_Description")]
		Field = 1,
	}
}
