// Stand-in for the GIS host's SDK: a cursor that inserts the row buffers handed to it into a table.
using System;

namespace ArcGIS.Core.Data {
	public class InsertCursor : IDisposable {
		private readonly Table _table;

		public InsertCursor(Table table) {
			_table = table;
		}

		public long Insert(RowBuffer rowBuffer) => _table.CreateRow(rowBuffer).GetObjectID();

		public void Flush() {
		}

		public void Dispose() {
		}
	}
}
