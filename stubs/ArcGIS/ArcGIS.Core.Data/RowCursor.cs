// Stand-in for the GIS host's SDK: a cursor over the rows a search found, in the order they were put in; its fields are its table's.
using System;
using System.Collections.Generic;

namespace ArcGIS.Core.Data {
	public class RowCursor : IDisposable {
		private readonly IEnumerator<Row> _rows;
		private readonly Table _table;

		public RowCursor(IEnumerable<Row> rows, Table table = null) {
			_rows = rows.GetEnumerator();
			_table = table;
		}

		// The index of the field among its table's fields (any case), -1 when none.
		public int FindField(string fieldName) => _table?.GetDefinition().FindField(fieldName) ?? -1;

		public Row Current => _rows.Current;

		public bool MoveNext() => _rows.MoveNext();

		public void Dispose() => _rows.Dispose();
	}
}
