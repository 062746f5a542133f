// Stand-in for the GIS host's SDK: a row of a table: its values, by field name or index, held and handed back; its original values
// are those it had when made or last stored.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public class Row : IDisposable {
		private readonly Table _table;
		private readonly object[] _values;
		private object[] _original;

		public Row(Table table, object[] values) {
			_table = table;
			_values = values;
			_original = (object[])values?.Clone();
		}

		public object GetOriginalValue(int index) => _original[index];

		public object this[int index] {
			get => _values[index];
			set => _values[index] = value;
		}

		public object this[string fieldName] {
			get => _values[FindField(fieldName)];
			set => _values[FindField(fieldName)] = value;
		}

		public int FindField(string fieldName) => _table.GetDefinition().FindField(fieldName);

		public IReadOnlyList<Field> GetFields() => _table.GetDefinition().GetFields();

		public Table GetTable() => _table;

		public long GetObjectID() {
			var index = GetFields().ToList().FindIndex(field => field.FieldType == FieldType.OID);
			return index < 0 ? -1 : Convert.ToInt64(_values[index]);
		}

		public void Store() {
			_table.Store(this);
			_original = (object[])_values.Clone();
		}

		public void Delete() => _table.Delete(this);

		public void Dispose() {
		}
	}
}
