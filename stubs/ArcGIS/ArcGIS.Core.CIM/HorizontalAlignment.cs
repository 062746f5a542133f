// Stand-in for the GIS host's SDK: how text is aligned across its anchor.
namespace ArcGIS.Core.CIM {
	public enum HorizontalAlignment { Left, Right, Center, Justify }
}
