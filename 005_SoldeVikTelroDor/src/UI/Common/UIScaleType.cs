/*
 * Lists three kinds of scaling: overall, vertical space and font.
 */
namespace SoldeVik.TelroDor.UI.Common
{
	public enum UIScaleType
	{
		Overall,
		VerticalSpace,
		Font
	}
}
