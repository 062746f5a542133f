// Stand-in for the GIS host's SDK: the values of a row to be created, by field name or index.
using System;

namespace ArcGIS.Core.Data {
	public class RowBuffer : IDisposable {
		private readonly TableDefinition _definition;

		public RowBuffer(TableDefinition definition) {
			_definition = definition;
			Values = new object[definition.GetFields().Count];
		}

		public object[] Values { get; }

		public object this[int index] {
			get => Values[index];
			set => Values[index] = value;
		}

		public object this[string fieldName] {
			get => Values[_definition.FindField(fieldName)];
			set => Values[_definition.FindField(fieldName)] = value;
		}

		public int FindField(string fieldName) => _definition.FindField(fieldName);

		// The fields of the table the buffer was made for.
		public System.Collections.Generic.IReadOnlyList<Field> GetFields() => _definition.GetFields();

		public void Dispose() {
		}
	}
}
