// Stand-in for the GIS host's SDK: whether a rotation is measured geographically (clockwise from north) or arithmetically.
namespace ArcGIS.Core.CIM {
	public enum SymbolRotationType { Geographic, Arithmetic }
}
