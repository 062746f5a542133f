using ArcGIS.Core.Data;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal {
	internal static class GeodatabaseExtensions {

		public static XtDatasetType GetDatasetType(this Dataset dataset) {
			if (dataset is null) {
				return XtDatasetType.Unknown;
			}
			else {
				ArcGIS.Core.Data.DatasetType type = dataset.GetDefinition().GetDatasetType();
				switch (type) {
					case ArcGIS.Core.Data.DatasetType.Unknown: return XtDatasetType.Unknown;
					case DatasetType.FeatureClass: return XtDatasetType.FeatureClass;
					case DatasetType.FeatureDataset: return XtDatasetType.FeatureDataset;
					case DatasetType.MosaicDataset: return XtDatasetType.MosaicDataset;
					case DatasetType.NetworkDataset: return XtDatasetType.NetworkDataset;
					case DatasetType.RasterBand: return XtDatasetType.RasterBand;
					case DatasetType.RasterDataset: return XtDatasetType.RasterDataset;
					case DatasetType.RelationshipClass: return XtDatasetType.RelationshipClass;
					case DatasetType.AttributedRelationshipClass: return XtDatasetType.RelationshipClass;
					case DatasetType.Table: return XtDatasetType.Table;
					// any not enumerated
					default: return XtDatasetType.Unknown;
				}
			}
		}

		/// <summary>
		/// Fetches all the <see cref="Table"/>s taking part in the joins of this table, in order, recursively.
		/// A table without a join yields itself.
		/// </summary>		
		/// <returns> joined tables</returns>
		public static IEnumerable<Table> GetJoinedTables(this Table source) {
			if (!source.IsJoinedTable()) {
				yield return source;
			}
			else {
				using (Join join = source.GetJoin()) {
					foreach (Table table in join.GetOriginTable().GetJoinedTables()) {
						yield return table;
					}
					foreach (Table table in join.GetDestinationTable().GetJoinedTables()) {
						yield return table;
					}
				}
			}
		}

		/// <summary>
		/// Fetches the base table, following the origin of the joins from this table
		/// </summary>		
		/// <returns> base <see cref="Table"/> </returns>
		public static Table GetBaseTable(this Table source) {
			ArgumentGuard.NotNull(source, StringResourceDecoder.Decrypt("", 61842));
			while (source.IsJoinedTable()) {
				using (Join join = source.GetJoin()) {
					source = join.GetOriginTable();
				}
			}
			return source;
		}

		/// <summary>
		///  Use this method instead of <see cref="GetBaseTable"/> if you are only interested in
		///  feature classes. If the origin table is a feature class it will return that <see cref="FeatureClass"/>,
		///  if it's not (e.g. a <see cref="Table"/> or 
		///  <see cref="ArcGIS.Core.Data.Raster.MosaicDataset"/>) it will return null.
		/// </summary>
		/// <returns> base <see cref="FeatureClass"/> in the chain of joins, or null if even one of
		/// the origin tables is not a feature class (e.g. table or raster) </returns>
		public static FeatureClass GetBaseFeatureClass(this FeatureClass source) {
			ArgumentGuard.NotNull(source, StringResourceDecoder.Decrypt("", 57689));
			while (source != null && source.IsJoinedTable()) {
				using (Join join = source.GetJoin()) {
					source = join.GetOriginTable() as FeatureClass;
				}
			}
			return source;
		}

		/// <summary>
		/// Fetches the <see cref="TableDefinition"/> of the base table of the provided <see cref="Table"/>.
		/// </summary>
		/// <returns> <see cref="TableDefinition"/></returns>
		/// <param name="source"><see cref="Table"/> to get <see cref="TableDefinition"/> from.</param>		
		public static TableDefinition GetTableDefinition(this Table source) {
			ArgumentGuard.NotNull(source, StringResourceDecoder.Decrypt("", 58012));
			return source.GetBaseTable().GetDefinition();
		}

		/// <summary>
		/// Fetches the <see cref="FeatureClassDefinition"/> of the base feature class of the provided <see cref="FeatureClass"/>.
		/// </summary>
		/// <returns> <see cref="FeatureClassDefinition"/></returns>
		/// <param name="source"><see cref="FeatureClass"/> to get <see cref="FeatureClassDefinition"/> from.</param>		
		public static FeatureClassDefinition GetFeatureClassDefinition(this FeatureClass source) {
			ArgumentGuard.NotNull(source, StringResourceDecoder.Decrypt("", 59996));
			return source.GetBaseFeatureClass().GetDefinition();
		}

		/// <summary>
		/// Fetches the Datastore of the base table of the provided <see cref="Table"/>.
		/// </summary>
		/// <returns> <see cref="Datastore"/></returns>
		/// <param name="source"><see cref="Table"/> to get <see cref="Datastore"/> from.</param>
		public static Datastore GetTableDatastore(this Table source) {
			ArgumentGuard.NotNull(source, StringResourceDecoder.Decrypt("", 57454));
			return source.GetBaseTable().GetDatastore();
		}

		/// <summary>
		/// Fetches the Datastore of the base feature class of the provided <see cref="FeatureClass"/>.
		/// </summary>
		/// <returns> <see cref="Datastore"/></returns>
		/// <param name="source"><see cref="FeatureClass"/> to get <see cref="Datastore"/> from.</param>
		public static Datastore GetFeatureClassDatastore(this FeatureClass source) {
			ArgumentGuard.NotNull(source, StringResourceDecoder.Decrypt("", 58716));
			return source.GetBaseFeatureClass().GetDatastore();
		}

		/// <summary>
		/// Returns the base dataset: the base table if this Dataset is a Table, 
		/// otherwise the dataset itself.
		/// </summary>
		/// <returns></returns>
		public static Dataset GetBaseDataset(this Dataset source) {
			ArgumentGuard.NotNull(source, StringResourceDecoder.Decrypt("", 61866));
			if (source is not Table candidate) {
				return source;
			}
			else {
				return candidate.GetBaseTable();
			}
		}

		/// <summary>
		/// Fetches the Datastore of the base dataset of the provided <see cref="Dataset"/>.
		/// </summary>
		/// <returns> <see cref="Datastore"/></returns>
		/// <param name="source"><see cref="Dataset"/> to get <see cref="Datastore"/> from.</param>
		public static Datastore GetDatasetDatastore(this Dataset source) {
			ArgumentGuard.NotNull(source, StringResourceDecoder.Decrypt("", 60254));
			return source.GetBaseDataset().GetDatastore();
		}
	}
}
