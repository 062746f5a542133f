// Stand-in for the GIS host's SDK: a map or group layer whose standalone tables can be found or removed.
using System.Collections.Generic;

namespace ArcGIS.Desktop.Mapping {
	public interface IStandaloneTableContainerEdit : IStandaloneTableContainer {
		StandaloneTable FindStandaloneTable(string uri);
		void RemoveStandaloneTable(StandaloneTable table);
		void RemoveStandaloneTables(IEnumerable<StandaloneTable> tables);
	}
}
