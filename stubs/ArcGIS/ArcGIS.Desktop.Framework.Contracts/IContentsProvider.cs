// Stand-in for the GIS host's SDK: a pane that gives the host's contents pane its contents.
namespace ArcGIS.Desktop.Framework.Contracts {
	public interface IContentsProvider {
		Contents Contents { get; }

		bool ContentsReady { get; }
	}
}
