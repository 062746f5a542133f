/*
 * Three source choices with implicit values 0 to 2, so Favorites is the default value.
 */
namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline
{
	public enum ItemsSource
	{
		Favorites,
		Organization,
		All
	}
}
