/*
 * Declares one parameterless ShowHelp operation that returns nothing.
 */
namespace SoldeVik.TelroDor.UI.Common.Options
{
	public interface IHelp
	{
		void ShowHelp();
	}
}
