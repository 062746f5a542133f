// Stand-in for the GIS host's SDK: the settings of an export to a PNG file.
namespace ArcGIS.Desktop.Mapping {
	public class PNGFormat : ExportFormat {
	}
}
