// Stand-in for the GIS host's SDK: a field of a table (name, alias, type, length, precision, scale, flags, default value, domain), held and handed back.
namespace ArcGIS.Core.Data {
	public class Field {
		public Field(string name, FieldType fieldType, string aliasName = null, int length = 0, bool isNullable = true, bool isEditable = true, object defaultValue = null,
			int precision = 0, int scale = 0, bool isRequired = false, Domain domain = null, string modelName = null) {
			DefaultValue = defaultValue;
			Precision = precision;
			Scale = scale;
			IsRequired = isRequired;
			_domain = domain;
			ModelName = modelName ?? name;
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

		public bool HasDefaultValue => DefaultValue != null;

		public int Precision { get; }

		public int Scale { get; }

		public bool IsRequired { get; }

		public string ModelName { get; }

		private readonly Domain _domain;

		// The domain given (the same for every subtype); the stand-in's domains are never fixed.
		public Domain GetDomain(Subtype subtype = null) => _domain;

		public bool IsDomainFixed => false;

		// The default value given (the same for every subtype).
		public object GetDefaultValue(Subtype subtype = null) => DefaultValue;
	}
}
