// Stand-in for the GIS host's SDK: how a field of a layer or table is shown: name, alias, visibility, read-only, number format (held); it keeps the
// field's schema (length, precision, scale, default value, model name, flags, domain) as the host's internal schema field.
using System;
using System.Linq;
using Cim = ArcGIS.Core.Internal.CIM;

namespace ArcGIS.Desktop.Mapping {
	public class FieldDescription {
		private readonly Cim.Field _field;

		public FieldDescription(ArcGIS.Core.Data.Field field) {
			Name = field.Name;
			Alias = field.AliasName;
			Type = field.FieldType;
			IsReadOnly = !field.IsEditable;
			_field = new Cim.Field {
				Name = field.Name, Length = field.Length, Precision = field.Precision, Scale = field.Scale, DefaultValue = field.DefaultValue,
				ModelName = field.ModelName, IsNullable = field.IsNullable, Required = field.IsRequired, DomainFixed = field.IsDomainFixed,
				Domain = SchemaDomain(field.GetDomain())
			};
		}

		private static Cim.esriFieldType SchemaType(ArcGIS.Core.Data.FieldType type) =>
			Enum.TryParse(type.ToString(), out Cim.esriFieldType schemaType) ? schemaType : Cim.esriFieldType.String;

		private static Cim.Domain SchemaDomain(ArcGIS.Core.Data.Domain domain) {
			Cim.Domain schema = domain switch {
				ArcGIS.Core.Data.CodedValueDomain coded => new Cim.CodedValueDomain {
					CodedValues = coded.GetCodedValuePairs().Select(pair => new Cim.CodedValue { Code = pair.Key, Name = pair.Value }).ToArray()
				},
				ArcGIS.Core.Data.RangeDomain range => new Cim.RangeDomain { MinValue = range.MinValue, MaxValue = range.MaxValue },
				_ => null
			};
			if (schema != null) {
				schema.DomainName = domain.GetName();
				schema.FieldType = SchemaType(domain.GetFieldType());
			}
			return schema;
		}

		public string Name { get; }

		public string Alias { get; set; }

		public ArcGIS.Core.Data.FieldType Type { get; }

		public bool IsVisible { get; set; } = true;

		public bool IsReadOnly { get; set; }

		public ArcGIS.Core.CIM.CIMNumberFormat NumberFormat { get; set; }
	}
}
