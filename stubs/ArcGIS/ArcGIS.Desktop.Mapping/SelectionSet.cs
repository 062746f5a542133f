// Stand-in for the GIS host's SDK: object ids by map member (layer or standalone table), as a set to select, flash, zoom to or delete.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Desktop.Mapping {
	public class SelectionSet {
		private readonly Dictionary<MapMember, List<long>> _ids;

		private SelectionSet(Dictionary<MapMember, List<long>> ids) {
			_ids = ids;
		}

		public static SelectionSet FromDictionary<TMember, TIds>(IDictionary<TMember, TIds> dictionary) where TMember : MapMember where TIds : IEnumerable<long> =>
			new SelectionSet(dictionary.ToDictionary(pair => (MapMember)pair.Key, pair => pair.Value.ToList()));

		internal IReadOnlyDictionary<MapMember, List<long>> Ids => _ids;

		// The member has ids in the set.
		public bool Contains(MapMember mapMember) => mapMember != null && _ids.ContainsKey(mapMember);

		// The member's ids (KeyNotFoundException when it has none in the set).
		public IList<long> this[MapMember mapMember] => _ids[mapMember];

		// The shapes of the selected features (of feature layers).
		internal IEnumerable<ArcGIS.Core.Geometry.Geometry> Shapes => _ids.SelectMany(pair => {
			if (pair.Key is not BasicFeatureLayer layer || layer.GetTable() is not ArcGIS.Core.Data.FeatureClass featureClass)
				return Enumerable.Empty<ArcGIS.Core.Geometry.Geometry>();
			int shape = featureClass.GetDefinition().GetFields().ToList().FindIndex(f => f.FieldType == ArcGIS.Core.Data.FieldType.Geometry);
			return shape < 0 ? Enumerable.Empty<ArcGIS.Core.Geometry.Geometry>() : Rows(featureClass, pair.Value).Select(row => row[shape]).OfType<ArcGIS.Core.Geometry.Geometry>();
		});

		internal static IEnumerable<ArcGIS.Core.Data.Row> Rows(ArcGIS.Core.Data.Table table, List<long> ids) {
			using var cursor = table.Search(new ArcGIS.Core.Data.QueryFilter { ObjectIDs = ids });
			var rows = new List<ArcGIS.Core.Data.Row>();
			while (cursor.MoveNext()) rows.Add(cursor.Current);
			return rows;
		}
	}
}
