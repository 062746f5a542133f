// Stand-in for the GIS host's SDK: what a domain's field gets when a feature is split.
namespace ArcGIS.Core.Data {
	public enum SplitPolicy { DefaultValue, Duplicate, GeometryRatio }
}
