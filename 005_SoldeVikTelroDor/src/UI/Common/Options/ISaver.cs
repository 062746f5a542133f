/*
 * Pairs a CanSave flag with a Save operation that callers await as a Task.
 */
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.UI.Common.Options
{
	public interface ISaver
	{
		bool CanSave { get; }
		Task Save();
	}
}
