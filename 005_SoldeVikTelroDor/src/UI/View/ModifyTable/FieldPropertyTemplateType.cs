/*
 * Internal template kinds with explicit values 0 to 11; String, at 0, is the default value.
 */
namespace SoldeVik.TelroDor.UI.View.ModifyTable
{
	internal enum FieldPropertyTemplateType
	{
		String = 0,
		Int = 1,
		Float = 2,
		DateTime = 3,
		Date = 4,
		Time = 5,
		Bool = 6,
		Type = 7,
		Domain = 8,
		GeometryType = 9,
		CoordinateSystem = 10,
		Capitalization = 11
	}
}
