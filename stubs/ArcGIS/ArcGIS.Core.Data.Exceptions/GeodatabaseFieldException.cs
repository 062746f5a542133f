// Stand-in for the GIS host's SDK: an error about a field of a geodatabase table.
using System;

namespace ArcGIS.Core.Data.Exceptions {
	public class GeodatabaseFieldException : GeodatabaseException {
		public GeodatabaseFieldException(string message = null, Exception innerException = null) : base(message, innerException) {
		}
	}
}
