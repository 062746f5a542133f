/*
 * Six comparisons numbered 0 to 5 in declaration order; Equal is the default.
 */
namespace SoldeVik.TelroDor.UI.View
{
	public enum NumberRelationType
	{
		//⩵ ≠ > ≥ < ≤

		Equal,
		NotEqual,
		Greater,
		GreaterOrEqual,
		Less,
		LessOrEqual
	}
}
