// Stand-in for the GIS host's SDK: an error raised by a geodatabase.
using System;

namespace ArcGIS.Core.Data.Exceptions {
	public class GeodatabaseException : Exception {
		public GeodatabaseException(string message = null, Exception innerException = null) : base(message, innerException) {
		}
	}
}
