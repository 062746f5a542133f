/*
 * Exposes options as an ObservableCollection, so bound views are notified of additions and
 * removals.
 */
using System.Collections.ObjectModel;

namespace SoldeVik.TelroDor.UI.Common.Options
{
	public interface IOptionsProvider
	{
		ObservableCollection<IOption> Options { get; }
	}
}
