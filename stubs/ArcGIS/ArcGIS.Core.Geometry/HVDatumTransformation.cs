// Stand-in for the GIS host's SDK: one transformation between two horizontal and vertical datums (held, not computed).
namespace ArcGIS.Core.Geometry {
	public class HVDatumTransformation : DatumTransformation {
		internal HVDatumTransformation(string name, SpatialReference input, SpatialReference output) { Name = name; InputSpatialReference = input; OutputSpatialReference = output; }
		public override DatumTransformation GetInverse() => new HVDatumTransformation(Name, OutputSpatialReference, InputSpatialReference);
	}
}
