// Stand-in for the GIS host's SDK: how the Maplex label engine places a point's label.
namespace ArcGIS.Core.CIM {
	public enum MaplexPointPlacementMethod { AroundPoint, CenteredOnPoint }
}
