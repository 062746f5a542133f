/*
 * Three methods numbered 0 to 2; None has value 0 and is the default.
 */
namespace SoldeVik.TelroDor.UI.View.MapScaleManager
{
	public enum PreventChildrenClippingMethod
	{
		None,
		SnapToLimits,
		Hide
	}
}
