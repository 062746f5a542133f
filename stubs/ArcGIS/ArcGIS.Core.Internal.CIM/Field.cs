// Stand-in for the GIS host's SDK: a field in the host's internal schema definitions (held).
namespace ArcGIS.Core.Internal.CIM {
	public class Field {
		public string Name { get; set; }
		public int Length { get; set; }
		public int Precision { get; set; }
		public int Scale { get; set; }
		public object DefaultValue { get; set; }
		public string ModelName { get; set; }
		public bool IsNullable { get; set; }
		public bool Required { get; set; }
		public bool DomainFixed { get; set; }
		public Domain Domain { get; set; }
	}
}
