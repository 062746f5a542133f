// Stand-in for the GIS host's SDK: whether a symbol's offsets are relative to its size or absolute.
namespace ArcGIS.Core.CIM {
	public enum SymbolUnits { Relative, Absolute }
}
