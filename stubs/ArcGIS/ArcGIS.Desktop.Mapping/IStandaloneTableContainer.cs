// Stand-in for the GIS host's SDK: a map or group layer that holds standalone tables.
using System.Collections.Generic;

namespace ArcGIS.Desktop.Mapping {
	public interface IStandaloneTableContainer {
		IReadOnlyList<StandaloneTable> StandaloneTables { get; }
	}
}
