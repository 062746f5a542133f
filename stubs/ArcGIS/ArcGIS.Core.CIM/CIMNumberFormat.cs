// Stand-in for the GIS host's SDK: how a field's numbers are shown (a holder; written and read as the other definitions).
namespace ArcGIS.Core.CIM {
	public class CIMNumberFormat : CIMObject {
	}
}
