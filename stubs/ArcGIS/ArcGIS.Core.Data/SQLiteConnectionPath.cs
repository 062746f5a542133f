// Stand-in for the GIS host's SDK: the path of a SQLite database.
using System;

namespace ArcGIS.Core.Data {
	public class SQLiteConnectionPath : Connector {
		public SQLiteConnectionPath(Uri path) {
			Path = path;
		}

		public Uri Path { get; }
	}
}
