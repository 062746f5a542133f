// Stand-in for the GIS host's SDK: an error about a shape stored in a geodatabase.
using System;

namespace ArcGIS.Core.Data.Exceptions {
	public class GeodatabaseGeometryException : GeodatabaseException {
		public GeodatabaseGeometryException(string message = null, Exception innerException = null) : base(message, innerException) {
		}
	}
}
