// Stand-in for the GIS host's SDK: one transformation between two geographic coordinate systems (held, not computed).
namespace ArcGIS.Core.Geometry {
	public class GeographicTransformation : DatumTransformation {
		internal GeographicTransformation(string name, SpatialReference input, SpatialReference output) { Name = name; InputSpatialReference = input; OutputSpatialReference = output; }
		public override DatumTransformation GetInverse() => new GeographicTransformation(Name, OutputSpatialReference, InputSpatialReference);
	}
}
