// Stand-in for the GIS host's SDK: what a domain's field gets when features are merged.
namespace ArcGIS.Core.Data {
	public enum MergePolicy { DefaultValue, SumValues, AreaWeighted }
}
