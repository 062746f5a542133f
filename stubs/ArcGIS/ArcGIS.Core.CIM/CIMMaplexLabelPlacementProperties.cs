// Stand-in for the GIS host's SDK: the Maplex label engine's placement of a label class (held).
namespace ArcGIS.Core.CIM {
	public class CIMMaplexLabelPlacementProperties : CIMObject {
		public LabelFeatureType FeatureType { get; set; }
		public MaplexPointPlacementMethod PointPlacementMethod { get; set; }
		public bool PreferHorizontalAlignmentForPointFeatures { get; set; }
		public bool PreferVerticalAlignmentForHeightOrElevation { get; set; }
		public int PriorityOfCentralLocationsForPointFeatures { get; set; }
		public int PriorityOfOffsetLocationsForPointFeatures { get; set; }
	}
}
