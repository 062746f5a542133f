/*
 * Extracts a value object from an item; IItemSearchControl searches receive one as a parameter.
 */
namespace SoldeVik.TelroDor.UI.View
{
	public interface IValueRetriever
	{
		object GetValue(object item);
	}
}
