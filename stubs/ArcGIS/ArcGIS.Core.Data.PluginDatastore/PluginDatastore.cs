// Stand-in for the GIS host's SDK: a datastore read through a plug-in datasource, made on its connection path.
namespace ArcGIS.Core.Data.PluginDatastore {
	public class PluginDatastore : Datastore {
		public PluginDatastore(PluginDatasourceConnectionPath connectionPath)
			: base(connectionPath.DatasourcePath.IsAbsoluteUri ? connectionPath.DatasourcePath.LocalPath : connectionPath.DatasourcePath.OriginalString, connectionPath) {
		}
	}
}
