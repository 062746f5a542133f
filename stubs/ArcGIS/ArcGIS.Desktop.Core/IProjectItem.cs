// Stand-in for the GIS host's SDK: an item that can be added to a project (a folder connection, a geodatabase).
namespace ArcGIS.Desktop.Core {
	public interface IProjectItem {
	}
}
