// Stand-in for the GIS host's SDK: an error raised by a geometry operation.
using System;

namespace ArcGIS.Core.Geometry {
	public class GeometryObjectException : Exception {
		public GeometryObjectException(string message = null, Exception innerException = null) : base(message, innerException) {
		}
	}
}
