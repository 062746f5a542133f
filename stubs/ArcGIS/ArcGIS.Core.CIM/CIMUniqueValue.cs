// Stand-in for the GIS host's SDK: the field values of one unique value (held).
namespace ArcGIS.Core.CIM {
	public class CIMUniqueValue : CIMObject {
		public string[] FieldValues { get; set; }
	}
}
