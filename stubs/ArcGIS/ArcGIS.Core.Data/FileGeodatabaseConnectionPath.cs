// Stand-in for the GIS host's SDK: the path of a file geodatabase.
using System;

namespace ArcGIS.Core.Data {
	public class FileGeodatabaseConnectionPath : Connector {
		public FileGeodatabaseConnectionPath(Uri path) {
			Path = path;
		}

		public Uri Path { get; }
	}
}
