// Stand-in for the GIS host's SDK: the base class of a plug-in datasource; the host calls Open, then lists and opens its tables.
using System;
using System.Collections.Generic;

namespace ArcGIS.Core.Data.PluginDatastore {
	public abstract class PluginDatasourceTemplate {
		public abstract void Open(Uri connectionPath);
		public abstract void Close();
		public abstract PluginTableTemplate OpenTable(string name);
		public abstract IReadOnlyList<string> GetTableNames();
		public virtual bool IsQueryLanguageSupported() => false;
	}
}
