// Stand-in for the GIS host's SDK: the id of a plug-in datasource and the path it is to open.
using System;

namespace ArcGIS.Core.Data.PluginDatastore {
	public class PluginDatasourceConnectionPath : Connector {
		public PluginDatasourceConnectionPath(string pluginIdentifier, Uri datasourcePath) {
			PluginIdentifier = pluginIdentifier;
			DatasourcePath = datasourcePath;
		}

		public string PluginIdentifier { get; }

		public Uri DatasourcePath { get; }
	}
}
