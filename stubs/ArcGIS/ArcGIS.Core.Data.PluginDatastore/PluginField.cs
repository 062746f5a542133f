// Stand-in for the GIS host's SDK: a field of a plug-in table.
namespace ArcGIS.Core.Data.PluginDatastore {
	public class PluginField {
		public string Name { get; set; }
		public string AliasName { get; set; }
		public FieldType FieldType { get; set; }
		public int Length { get; set; }
	}
}
