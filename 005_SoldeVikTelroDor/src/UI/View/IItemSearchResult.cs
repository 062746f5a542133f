/*
 * Carries a result's int index together with its value and its item, both typed as object.
 */
namespace SoldeVik.TelroDor.UI.View
{
	public interface IItemSearchResult
	{
		int    Index { get; }
		object Value { get; }
		object Item { get; }
	}
}
