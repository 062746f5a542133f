/*
 * Describes an option through a read-only name, a description and an ICommand.
 */
using System.Windows.Input;

namespace SoldeVik.TelroDor.UI.Common.Options
{
	public interface IOption
	{
		string Name { get; }
		string Description { get; }
		ICommand Command { get; }
	}
}
