/*
 * Casing choices with explicit values 0 to 3; Normal, at 0, is the default.
 */
namespace SoldeVik.TelroDor.UI.View.Converters
{
	public enum StringCasing
	{
		Normal  = 0,
		Lower   = 1,
		Upper   = 2,
		Capitilized = 3
	}
}
