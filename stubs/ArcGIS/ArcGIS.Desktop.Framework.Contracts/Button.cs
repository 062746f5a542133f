// Stand-in for the GIS host's SDK: the base class of a ribbon button.
namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class Button : PlugIn {
		protected internal virtual void OnClick() {
		}
	}
}
