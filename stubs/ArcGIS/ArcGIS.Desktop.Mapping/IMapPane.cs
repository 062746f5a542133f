// Stand-in for the GIS host's SDK: a pane that shows a map view.
namespace ArcGIS.Desktop.Mapping {
	public interface IMapPane {
		MapView MapView { get; }
	}
}
