// Stand-in for the GIS host's SDK: a group of unique value classes under a heading (held).
namespace ArcGIS.Core.CIM {
	public class CIMUniqueValueGroup : CIMObject {
		public string Heading { get; set; }
		public CIMUniqueValueClass[] Classes { get; set; }
	}
}
