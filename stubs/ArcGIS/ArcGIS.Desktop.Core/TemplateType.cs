// Stand-in for the GIS host's SDK: the template a new project is created from.
namespace ArcGIS.Desktop.Core {
	public enum TemplateType {
		Untitled
	}
}
