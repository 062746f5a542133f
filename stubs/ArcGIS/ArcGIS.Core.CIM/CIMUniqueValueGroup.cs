// Stand-in for the GIS host's SDK: a group of unique value classes (held).
namespace ArcGIS.Core.CIM {
	public class CIMUniqueValueGroup : CIMObject {
		public CIMUniqueValueClass[] Classes { get; set; }
	}
}
