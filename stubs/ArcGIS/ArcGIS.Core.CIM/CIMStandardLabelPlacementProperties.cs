// Stand-in for the GIS host's SDK: the standard label engine's placement of a label class (held).
namespace ArcGIS.Core.CIM {
	public class CIMStandardLabelPlacementProperties : CIMObject {
		public LabelFeatureType FeatureType { get; set; }
		public StandardPointPlacementMethod PointPlacementMethod { get; set; }
	}
}
