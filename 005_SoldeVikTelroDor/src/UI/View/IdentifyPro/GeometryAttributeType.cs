/*
 * Internal kinds Number, List and Extent, explicitly numbered 0 to 2.
 */
namespace SoldeVik.TelroDor.UI.View.IdentifyPro
{
	internal enum GeometryAttributeType
	{
		Number = 0,
		List = 1,
		Extent = 2
	}
}
