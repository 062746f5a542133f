/*
 * Two menu styles; Normal has value 0 and is therefore the enum's default.
 */
namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline
{
	public enum MenuItemStyle
	{
		Normal,
		Detailed
	}
}
