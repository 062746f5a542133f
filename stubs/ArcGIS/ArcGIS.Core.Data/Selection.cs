// Stand-in for the GIS host's SDK: a set of object ids selected in a table.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public class Selection : IDisposable {
		private readonly Table _table;
		private readonly List<long> _objectIDs;

		public Selection(Table table, IEnumerable<long> objectIDs) {
			_table = table;
			_objectIDs = objectIDs.ToList();
		}

		public IReadOnlyList<long> GetObjectIDs() => _objectIDs;

		public int GetCount() => _objectIDs.Count;

		public RowCursor Search(QueryFilter queryFilter = null, bool useRecyclingCursor = true) => new RowCursor(_table.Rows.Where(row => _objectIDs.Contains(row.GetObjectID())));

		public void Dispose() {
		}
	}
}
