/*
 * Internal editing kinds with explicit values 0 to 11; ReadOnly, at 0, is the default value.
 */
namespace SoldeVik.TelroDor.UI.View.IdentifyPro
{
	internal enum AttributeEditingType
	{
		ReadOnly = 0,
		Int = 1,
		Float = 2,
		String = 3,
		Date = 4,
		Time = 5,
		DateTime = 6,
		Guid = 7,
		Domain = 8,
		Subtype = 9,
		Blob = 10,
		Raster = 11
	}
}
