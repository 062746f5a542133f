// Stand-in for the GIS host's SDK: a folder of files of one kind (shapefiles, rasters, delimited text).
using System;

namespace ArcGIS.Core.Data {
	public class FileSystemConnectionPath : Connector {
		public FileSystemConnectionPath(Uri path, FileSystemDatastoreType type) {
			Path = path;
			Type = type;
		}

		public Uri Path { get; }

		public FileSystemDatastoreType Type { get; }
	}
}
