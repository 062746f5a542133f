// Stand-in for the GIS host's SDK: a mosaic dataset: its definition and the feature classes it was given (catalog, footprint,
// boundary, seamline; null where it has none).
namespace ArcGIS.Core.Data {
	public class MosaicDataset : Dataset {
		private readonly MosaicDatasetDefinition _definition;
		private readonly FeatureClass _catalog, _footprint, _boundary, _seamline;

		public MosaicDataset(Datastore datastore, MosaicDatasetDefinition definition, FeatureClass catalog = null, FeatureClass footprint = null,
			FeatureClass boundary = null, FeatureClass seamline = null) : base(datastore) {
			_definition = definition;
			_catalog = catalog; _footprint = footprint; _boundary = boundary; _seamline = seamline;
		}

		public override string GetName() => _definition.GetName();

		public override MosaicDatasetDefinition GetDefinition() => _definition;

		public FeatureClass GetCatalog() => _catalog;

		public FeatureClass GetFootprint() => _footprint;

		public FeatureClass GetBoundary() => _boundary;

		public FeatureClass GetSeamline() => _seamline;
	}
}
