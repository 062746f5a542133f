// Stand-in for the GIS host's SDK: a geodatabase at a path (a file geodatabase, a connection file): its datasets are the ones
// added to it (to any geodatabase made on that path), and their definitions are listed by kind; its domains are its fields'.
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data.Exceptions;
using ArcGIS.Core.Data.Raster;

namespace ArcGIS.Core.Data {
	public class Geodatabase : Datastore {
		private readonly GeodatabaseType _type = GeodatabaseType.LocalDatabase;

		public Geodatabase(string path) : base(path) {
		}

		public Geodatabase(FileGeodatabaseConnectionPath connectionPath) : base(connectionPath.Path.LocalPath, connectionPath) {
		}

		public Geodatabase(MobileGeodatabaseConnectionPath connectionPath) : base(connectionPath.Path.LocalPath, connectionPath) {
		}

		public Geodatabase(DatabaseConnectionFile connectionFile) : base(connectionFile.Path.LocalPath, connectionFile) {
			_type = GeodatabaseType.RemoteDatabase;
		}

		public GeodatabaseType GetGeodatabaseType() => _type;

		// Whether a dataset of that name was added to it.
		public bool DatasetExists(string name) => Datasets.Any(dataset => string.Equals(dataset.GetName(), name, System.StringComparison.OrdinalIgnoreCase));

		// The domains of its tables' fields, once each by name.
		public IReadOnlyList<Domain> GetDomains() => Datasets.OfType<Table>().SelectMany(table => table.GetDefinition().GetFields())
			.Select(field => field.GetDomain()).Where(domain => domain != null)
			.GroupBy(domain => domain.GetName(), System.StringComparer.OrdinalIgnoreCase).Select(group => group.First()).ToList();

		// The definitions of exactly the kind asked for (tables' definitions don't list feature classes').
		public IReadOnlyList<T> GetDefinitions<T>() where T : Definition => Datasets.Select(dataset => dataset switch {
			Table table => (Definition)table.GetDefinition(),
			FeatureDataset featureDataset => featureDataset.GetDefinition(),
			MosaicDataset mosaicDataset => mosaicDataset.GetDefinition(),
			RasterDataset rasterDataset => rasterDataset.GetDefinition(),
			RelationshipClass relationshipClass => relationshipClass.GetDefinition(),
			_ => null
		}).OfType<T>().Where(definition => definition.GetType() == typeof(T)).ToList();

		public T GetDefinition<T>(string name) where T : Definition =>
			GetDefinitions<T>().FirstOrDefault(definition => string.Equals(definition.GetName(), name, System.StringComparison.OrdinalIgnoreCase))
			?? throw new GeodatabaseException($"No definition named {name}.");
	}
}
