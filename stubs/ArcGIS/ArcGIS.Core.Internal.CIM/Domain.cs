// Stand-in for the GIS host's SDK: an attribute domain in the host's internal schema definitions: its name, description and field type (held).
namespace ArcGIS.Core.Internal.CIM {
	public abstract class Domain {
		public string DomainName { get; set; }
		public string Description { get; set; }
		public esriFieldType FieldType { get; set; }
	}
}
