/*
 * Two image kinds, Symbol or Geometry; Symbol has value 0 and is the default.
 */
namespace SoldeVik.TelroDor.UI.View
{
	public enum LayerImageType
	{
		Symbol,
		Geometry
	}
}
