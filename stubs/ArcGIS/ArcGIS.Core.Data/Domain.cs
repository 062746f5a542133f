// Stand-in for the GIS host's SDK: the base of an attribute domain: its name, field type and description.
namespace ArcGIS.Core.Data {
	public abstract class Domain {
		private readonly string _description;

		protected Domain(string name, FieldType fieldType, string description = null) {
			Name = name;
			FieldType = fieldType;
			_description = description;
		}

		public string GetDescription() => _description;

		public string Name { get; }

		public FieldType FieldType { get; }

		public string GetName() => Name;

		public FieldType GetFieldType() => FieldType;
	}
}
