// Stand-in for the GIS host's SDK: creates a map's standalone table over the table added at a path to a stand-in datastore (no file is
// read) and puts it in the map or group layer at the index given.
using System;

namespace ArcGIS.Desktop.Mapping {
	public class StandaloneTableFactory {
		public static StandaloneTableFactory Instance { get; } = new StandaloneTableFactory();

		public StandaloneTable CreateStandaloneTable(Uri dataUri, IStandaloneTableContainerEdit container, int index = 0, string tableName = "") {
			var dataset = ArcGIS.Core.Data.Datastore.Find(dataUri.IsAbsoluteUri ? dataUri.LocalPath : dataUri.OriginalString);
			if (dataset is not ArcGIS.Core.Data.Table table)
				throw new ArgumentException($"No table at {dataUri}.", nameof(dataUri));
			var standaloneTable = new StandaloneTable(table) { Name = string.IsNullOrEmpty(tableName) ? table.GetName() : tableName };
			var tables = container switch {
				Map map => map.Tables,
				GroupLayer group => group.StandaloneTables,
				_ => throw new NotSupportedException($"{container.GetType().Name} holds no tables in the stand-in.")
			};
			tables.Insert(Math.Clamp(index, 0, tables.Count), standaloneTable);
			return standaloneTable;
		}
	}
}
