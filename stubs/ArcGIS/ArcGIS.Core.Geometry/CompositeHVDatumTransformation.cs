// Stand-in for the GIS host's SDK: horizontal and vertical datum transformations applied one after another.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public class CompositeHVDatumTransformation : DatumTransformation {
		internal CompositeHVDatumTransformation(IEnumerable<HVDatumTransformation> transformations) {
			Transformations = transformations.ToList();
			InputSpatialReference = Transformations.FirstOrDefault()?.InputSpatialReference;
			OutputSpatialReference = Transformations.LastOrDefault()?.OutputSpatialReference;
		}
		public IReadOnlyList<HVDatumTransformation> Transformations { get; }
		public override DatumTransformation GetInverse() =>
			new CompositeHVDatumTransformation(Transformations.Reverse().Select(t => (HVDatumTransformation)t.GetInverse()));
	}
}
