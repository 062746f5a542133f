// Stand-in for the GIS host's SDK: a join of two tables: the origin and destination tables.
using System;

namespace ArcGIS.Core.Data {
	public class Join : IDisposable {
		private readonly Table _origin, _destination;

		internal Join(Table origin, Table destination) {
			_origin = origin;
			_destination = destination;
		}

		public Table GetOriginTable() => _origin;

		public Table GetDestinationTable() => _destination;

		public void Dispose() {
		}
	}
}
