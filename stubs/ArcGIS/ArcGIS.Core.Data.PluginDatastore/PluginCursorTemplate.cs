// Stand-in for the GIS host's SDK: the base class of a cursor over the rows of a plug-in table.
namespace ArcGIS.Core.Data.PluginDatastore {
	public abstract class PluginCursorTemplate {
		public abstract PluginRow GetCurrentRow();
		public abstract bool MoveNext();
	}
}
