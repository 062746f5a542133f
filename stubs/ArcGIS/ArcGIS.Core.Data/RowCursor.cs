// Stand-in for the GIS host's SDK: a cursor over the rows a search found, in the order they were put in.
using System;
using System.Collections.Generic;

namespace ArcGIS.Core.Data {
	public class RowCursor : IDisposable {
		private readonly IEnumerator<Row> _rows;

		public RowCursor(IEnumerable<Row> rows) {
			_rows = rows.GetEnumerator();
		}

		public Row Current => _rows.Current;

		public bool MoveNext() => _rows.MoveNext();

		public void Dispose() => _rows.Dispose();
	}
}
