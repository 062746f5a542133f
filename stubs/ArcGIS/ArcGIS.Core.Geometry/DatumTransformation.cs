// Stand-in for the GIS host's SDK: a transformation between datums (held, not computed): its name, the spatial references it goes
// from and to, and its inverse (the same steps the other way). The stand-in holds no catalogue of the host's transformations.
namespace ArcGIS.Core.Geometry {
	public abstract class DatumTransformation {
		public string Name { get; protected set; }
		public SpatialReference InputSpatialReference { get; protected set; }
		public SpatialReference OutputSpatialReference { get; protected set; }
		public abstract DatumTransformation GetInverse();
	}
}
