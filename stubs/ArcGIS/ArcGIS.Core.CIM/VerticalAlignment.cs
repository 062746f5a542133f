// Stand-in for the GIS host's SDK: how text is aligned above or below its anchor.
namespace ArcGIS.Core.CIM {
	public enum VerticalAlignment { Top, Center, Baseline, Bottom }
}
