// Stand-in for the GIS host's SDK: an item that can be selected and unselected in the host's catalog.
namespace ArcGIS.Desktop.Internal.Core {
	public interface IProjectItemSelected {
		void Select();
		void Unselect();
	}
}
