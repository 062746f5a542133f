// Stand-in for the GIS host's SDK: how a field of a layer or table is shown: name, alias, visibility, read-only.
namespace ArcGIS.Desktop.Mapping {
	public class FieldDescription {
		public FieldDescription(ArcGIS.Core.Data.Field field) {
			Name = field.Name;
			Alias = field.AliasName;
			Type = field.FieldType;
			IsReadOnly = !field.IsEditable;
		}

		public string Name { get; }

		public string Alias { get; set; }

		public ArcGIS.Core.Data.FieldType Type { get; }

		public bool IsVisible { get; set; } = true;

		public bool IsReadOnly { get; set; }
	}
}
