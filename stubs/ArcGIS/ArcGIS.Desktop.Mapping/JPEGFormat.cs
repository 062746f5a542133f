// Stand-in for the GIS host's SDK: the settings of an export to a JPEG file.
namespace ArcGIS.Desktop.Mapping {
	public class JPEGFormat : ExportFormat {
	}
}
