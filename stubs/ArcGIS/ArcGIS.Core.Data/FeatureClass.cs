// Stand-in for the GIS host's SDK: a feature class: a table whose rows are features.
namespace ArcGIS.Core.Data {
	public class FeatureClass : Table {
		public FeatureClass(Datastore datastore, FeatureClassDefinition definition) : base(datastore, definition) {
		}

		public new FeatureClassDefinition GetDefinition() => (FeatureClassDefinition)base.GetDefinition();

		internal FeatureDataset FeatureDataset { get; set; }

		// The feature dataset it was added to, or null.
		public FeatureDataset GetFeatureDataset() => FeatureDataset;

		protected override Row NewRow(object[] values) => new Feature(this, values);
	}
}
