// Stand-in for the GIS host's SDK: a field of a table (name, alias, type, length, default value), held and handed back.
namespace ArcGIS.Core.Data {
	public class Field {
		public Field(string name, FieldType fieldType, string aliasName = null, int length = 0, bool isNullable = true, bool isEditable = true, object defaultValue = null) {
			DefaultValue = defaultValue;
			Name = name;
			FieldType = fieldType;
			AliasName = aliasName ?? name;
			Length = length;
			IsNullable = isNullable;
			IsEditable = isEditable;
		}

		public string Name { get; }

		public string AliasName { get; }

		public FieldType FieldType { get; }

		public int Length { get; }

		public bool IsNullable { get; }

		public bool IsEditable { get; }

		public object DefaultValue { get; }

		// The default value given (the same for every subtype).
		public object GetDefaultValue(Subtype subtype = null) => DefaultValue;
	}
}
