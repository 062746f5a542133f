// Stand-in for the GIS host's SDK: the schema of a table: its fields, object id field, alias and subtypes, held and handed back.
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

		// The subtype field and subtypes set on it (none unless set).
		public string SubtypeField { get; set; }

		public IReadOnlyList<Subtype> Subtypes { get; set; }

		// The model name given, else the table's name.
		public string ModelName { get; set; }

		public string GetModelName() => ModelName ?? GetName();

		public string GetSubtypeField() => SubtypeField ?? string.Empty;

		public IReadOnlyList<Subtype> GetSubtypes() => Subtypes ?? new Subtype[0];

		// The default subtype code set on it, else the first subtype's code, else 0 (no subtypes).
		public int? DefaultSubtypeCode { get; set; }

		public int GetDefaultSubtypeCode() => DefaultSubtypeCode ?? GetSubtypes().FirstOrDefault()?.GetCode() ?? 0;

		public string GetObjectIDField() => _fields.FirstOrDefault(field => field.FieldType == FieldType.OID)?.Name;
	}
}
