// Stand-in for the GIS host's SDK: a named scale of a map (held).
namespace ArcGIS.Core.CIM {
	public class CIMScale : CIMObject {
		public string Name { get; set; }
		public double Value { get; set; }
	}
}
