// Stand-in for the GIS host's SDK: the base of the host's view models (named by the parts; no member called).
namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class ViewModelBase {
	}
}
