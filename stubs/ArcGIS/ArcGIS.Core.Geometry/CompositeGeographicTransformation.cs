// Stand-in for the GIS host's SDK: geographic transformations applied one after another (from the first's input to the last's output).
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public class CompositeGeographicTransformation : DatumTransformation {
		internal CompositeGeographicTransformation(IEnumerable<GeographicTransformation> transformations) {
			Transformations = transformations.ToList();
			InputSpatialReference = Transformations.FirstOrDefault()?.InputSpatialReference;
			OutputSpatialReference = Transformations.LastOrDefault()?.OutputSpatialReference;
		}
		public IReadOnlyList<GeographicTransformation> Transformations { get; }
		public override DatumTransformation GetInverse() =>
			new CompositeGeographicTransformation(Transformations.Reverse().Select(t => (GeographicTransformation)t.GetInverse()));
	}
}
