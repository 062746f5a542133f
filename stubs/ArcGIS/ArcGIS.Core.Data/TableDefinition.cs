// Stand-in for the GIS host's SDK: the schema of a table: its fields, object id field and alias, held and handed back.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public class TableDefinition : Definition {
		public override DatasetType GetDatasetType() => DatasetType.Table;

		private readonly List<Field> _fields;

		public TableDefinition(string name, IEnumerable<Field> fields, string aliasName = null) : base(name) {
			_fields = fields.ToList();
			AliasName = aliasName ?? name;
		}

		public string AliasName { get; }

		public string GetAliasName() => AliasName;

		public IReadOnlyList<Field> GetFields() => _fields;

		public int FindField(string name) => _fields.FindIndex(field => string.Equals(field.Name, name, System.StringComparison.OrdinalIgnoreCase));

		public string GetObjectIDField() => _fields.FirstOrDefault(field => field.FieldType == FieldType.OID)?.Name;
	}
}
