// Stand-in for the GIS host's SDK: the base of an attribute domain: its name and field type.
namespace ArcGIS.Core.Data {
	public abstract class Domain {
		protected Domain(string name, FieldType fieldType) {
			Name = name;
			FieldType = fieldType;
		}

		public string Name { get; }

		public FieldType FieldType { get; }

		public string GetName() => Name;

		public FieldType GetFieldType() => FieldType;
	}
}
