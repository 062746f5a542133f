/*
 * Feeds features of one GPX type from a dataset to an ArcGIS plugin datastore cursor. The
 * constructor starts an enumeration of those features. MoveNext skips features outside the
 * filter's object ID list or spatial relationship and keeps the accepted feature's geometry.
 * GetCurrentRow then builds the row from that feature and geometry, so it depends on a prior
 * MoveNext returning true. Dispose releases the enumerator.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.PluginDatastore;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.GPX;
using SoldeVik.TelroDor.Internal;
using Dataset = SoldeVik.TelroDor.Internal.Dataset;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Plugin
{
    public class GpxPluginCursorTemplate : PluginCursorTemplate, IDisposable
    {
        private readonly IEnumerator<GpxFeature> enumerator;
        private readonly QueryFilter queryFilter;
        private readonly SpatialQueryFilter spatialQueryFilter;
        private readonly IReadOnlyList<PluginField> fields;
        /// <summary>
        /// Shape of the feature last reached by MoveNext, shared with GetCurrentRow so each shape
        /// is built once per row.
        /// </summary>
        private Geometry geometry;
        public GpxPluginCursorTemplate(Dataset dataset, GpxFeatureType featureType, QueryFilter queryFilter, IReadOnlyList<PluginField> fields)
        {
            enumerator = dataset.Select(featureType).GetEnumerator();
            this.queryFilter = queryFilter;
            this.fields = fields;
            // Null when the filter is not spatial, which turns spatial filtering off.
            spatialQueryFilter = queryFilter as SpatialQueryFilter;
        }
        
        public override PluginRow GetCurrentRow()
        {
            var feature = enumerator.Current;
            var attributeLength = fields.Count;
            // The first two fields hold the key and the shape, so only Count - 2 attribute values
            // are taken; for example, 5 fields give 3 attributes.
            var attributes = feature.GetAttributeValues().Take(attributeLength - 2);
            var list = new List<object>(attributeLength);
            list.Add(feature.GetPrimaryKeyValue());
            list.Add(this.geometry);
            list.AddRange(attributes);
            return new PluginRow(list);
        }

        public override bool MoveNext()
        {
            var oids = queryFilter.ObjectIDs;
            // A null or empty ID list means no filtering by ID.
            var filterByIds = oids != null && oids.Count > 0;
            var filterBySpatial = spatialQueryFilter is not null;

            while (enumerator.MoveNext())
            {
                var feature = enumerator.Current;
                if (filterByIds && !oids.Contains(feature.GetPrimaryKeyValue()))
                    continue;

                // Built before the spatial test because that test needs it, and kept for
                // GetCurrentRow when the feature is accepted.
                geometry = feature.GetEsriShape();
                if (filterBySpatial && !GeometryUtilities.HasRelationship(GeometryEngine.Instance, spatialQueryFilter.FilterGeometry, geometry, spatialQueryFilter.SpatialRelationship))
                    continue;

                return true;
            }

            return false;
        }

        public void Dispose()
        {
            enumerator.Dispose();
        }
    }
}
