// Stand-in for the GIS host's SDK: a feature class: a table whose rows are features.
using System.Linq;

namespace ArcGIS.Core.Data {
	public class FeatureClass : Table {
		public FeatureClass(Datastore datastore, FeatureClassDefinition definition) : base(datastore, definition) {
			if (definition != null) definition.FeatureClass ??= this;
		}

		public override FeatureClassDefinition GetDefinition() => (FeatureClassDefinition)base.GetDefinition();

		// The envelope of its features' shapes (empty, in its spatial reference, when it has none).
		public ArcGIS.Core.Geometry.Envelope GetExtent() {
			var builder = new ArcGIS.Core.Geometry.EnvelopeBuilderEx(GetDefinition().GetSpatialReference());
			int shape = GetDefinition().GetFields().ToList().FindIndex(field => field.FieldType == FieldType.Geometry);
			if (shape >= 0)
				foreach (var row in Rows)
					if (row[shape] is ArcGIS.Core.Geometry.Geometry geometry && !geometry.IsEmpty) builder.Union(geometry.Extent);
			return builder.ToGeometry();
		}

		internal FeatureDataset FeatureDataset { get; set; }

		// The feature dataset it was added to, or null.
		public FeatureDataset GetFeatureDataset() => FeatureDataset;

		protected override Row NewRow(object[] values) => new Feature(this, values);

		// A feature class creates features (its NewRow makes a Feature).
		public new Feature CreateRow(RowBuffer rowBuffer) => (Feature)base.CreateRow(rowBuffer);
	}
}
