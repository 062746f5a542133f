// Stand-in for the GIS host's SDK: a view definition with no map or layout of its own.
namespace ArcGIS.Core.CIM {
	public class CIMGenericView : CIMView {
	}
}
