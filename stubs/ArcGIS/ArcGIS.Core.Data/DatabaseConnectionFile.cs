// Stand-in for the GIS host's SDK: the path of a database connection file.
using System;

namespace ArcGIS.Core.Data {
	public class DatabaseConnectionFile : Connector {
		public DatabaseConnectionFile(Uri path) {
			Path = path;
		}

		public Uri Path { get; }
	}
}
