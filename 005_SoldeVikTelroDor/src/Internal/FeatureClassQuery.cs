using System.Collections.Generic;

using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Wrapper for a feature class.
	/// </summary>
	internal sealed class FeatureClassQuery
	{
		readonly bool recycling;
		readonly SpatialReference outputSpatialReference;

		readonly string definitionQuery;

		readonly FeatureSource layer;

		readonly FeatureClass featureClass;

		readonly string objectIdField;
		readonly bool readOnly;
		readonly bool spatialReferenceMismatch;

		/// <summary>
		/// Initialize a new instance of the <see cref="FeatureClassQuery"/> class.
		/// </summary>
		/// <param name="featureLayer">The feature layer.</param>
		/// <param name="bRecycling">The recycling flag passed to each search.</param>
		/// <param name="bReadOnly">The value returned by <see cref="IsReadOnly2"/>.</param>
		/// <param name="spatialReferenceCaching">The spatial reference of the returned geometries.</param>
		public FeatureClassQuery (FeatureSource featureLayer, bool bRecycling, bool bReadOnly, SpatialReference spatialReferenceCaching)
		{
			layer = featureLayer;

			definitionQuery = featureLayer.FeatureLayer?.DefinitionQuery;

			featureClass = featureLayer.GetFeatureClass ();

			SpatialReference layerSpatialReference = featureLayer.GetSpatialReference ();

			objectIdField = featureClass.GetDefinition ().GetObjectIDField ();
			readOnly = bReadOnly;
			spatialReferenceMismatch = !SpatialReference.AreEqual (layerSpatialReference, spatialReferenceCaching, false);
			outputSpatialReference = spatialReferenceCaching;
			recycling = bRecycling;
		}

		/// <summary>
		/// Gets the associated layer.
		/// </summary>
		/// <value>The layer.</value>
		public FeatureSource Layer2 => layer;

		/// <summary>
		/// Gets the feature class.
		/// </summary>
		/// <value>The class.</value>
		public FeatureClass Table2 => featureClass;

		/// <summary>
		/// Gets the field name of the OBJECTID.
		/// </summary>
		/// <value>The field name.</value>
		public string ObjectIdField => objectIdField;

		public bool IsReadOnly2 => readOnly;

		/// <summary>
		/// Gets a value indicating whether the layer's spatial reference differs from the output spatial reference.
		/// </summary>
		/// <value>True if reprojection is needed.</value>
		public bool HasSpatialReferenceMismatch2 => spatialReferenceMismatch;

		/// <summary>
		/// Searches the layer, returning geometries in the output spatial reference.
		/// </summary>
		/// <param name="where">A QueryFilter containing spatial and or non spatial conditions to filter when running the search. When null, all features are returned.</param>
		/// <returns>A <see cref="RowCursor"/> containing search results.</returns>
		public RowCursor Search (QueryFilter? where)
		{
			where ??= new QueryFilter ();

			where.OutputSpatialReference = outputSpatialReference;

			FeatureQuery options = new ();

			options.Source = Layer2;

			options.Recycling = recycling;

			options.Filter = where;

			return options.OpenCursor (null, out long count);
		}

		/// <summary>
		/// Gets the feature specified by the identifier.
		/// </summary>
		/// <param name="oid">The identifier.</param>
		/// <returns>The <see cref="Feature" />, or <see langword="null" /> if none was found.</returns>
		public Feature? FindFeature (long oid)
		{
			using var fc = Search (new () { ObjectIDs = [oid] });

			fc.MoveNext ();

			var row = fc.Current;

			return row as Feature;
		}

		/// <summary>
		/// Gets the identifiers of the features that intersect the shape and match the definition query.
		/// </summary>
		/// <param name="shape">The shape.</param>
		/// <returns>An <see cref="long" />.</returns>
		public IEnumerable<long> GetObjectIds (Geometry shape)
		{
			using RowCursor cursor = Search (new SpatialQueryFilter () { FilterGeometry = shape, SpatialRelationship = SpatialRelationship.Intersects, SearchOrder = SearchOrder.Spatial, WhereClause = definitionQuery });

			while (cursor.MoveNext ())
				yield return cursor.Current.GetObjectID ();
		}
	}
}
