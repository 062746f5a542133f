// Stand-in for the GIS host's SDK: a geodatabase at a path; its datasets are the ones added to it, and their definitions
// are listed by kind.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public class Geodatabase : Datastore {
		public Geodatabase(string path) : base(path) {
		}

		// The definitions of exactly the kind asked for (tables' definitions don't list feature classes').
		public IReadOnlyList<T> GetDefinitions<T>() where T : Definition => Datasets.Select(dataset => dataset switch {
			Table table => (Definition)table.GetDefinition(),
			FeatureDataset featureDataset => featureDataset.GetDefinition(),
			MosaicDataset mosaicDataset => mosaicDataset.GetDefinition(),
			_ => null
		}).OfType<T>().Where(definition => definition.GetType() == typeof(T)).ToList();
	}
}
