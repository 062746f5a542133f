/*
 * Maps items between a master list and a target list, in both directions.
 */
namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
	public interface IListItemConverter
	{
		object Convert(object masterListItem);
		object ConvertBack(object targetListItem);
	}
}
