// Stand-in for the GIS host's SDK: a layer's or table's pop-up definition (a holder; written and read as the other definitions).
namespace ArcGIS.Core.CIM {
	public class CIMPopupInfo : CIMObject {
	}
}
