// Stand-in for the GIS host's SDK: a row of a table: its values, by field name or index, held and handed back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public class Row : IDisposable {
		private readonly Table _table;
		private readonly object[] _values;

		public Row(Table table, object[] values) {
			_table = table;
			_values = values;
		}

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

		public void Store() => _table.Store(this);

		public void Delete() => _table.Delete(this);

		public void Dispose() {
		}
	}
}
