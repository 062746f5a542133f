// Stand-in for the GIS host's SDK: the path of a mobile geodatabase.
using System;

namespace ArcGIS.Core.Data {
	public class MobileGeodatabaseConnectionPath : Connector {
		public MobileGeodatabaseConnectionPath(Uri path) {
			Path = path;
		}

		public Uri Path { get; }
	}
}
