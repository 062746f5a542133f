// Stand-in for the GIS host's SDK: contents that can be read-only.
namespace ArcGIS.Desktop.Framework.Contracts {
	public interface IContentsControl {
		bool ReadOnly { get; set; }
	}
}
