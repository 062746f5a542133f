/*
 * Exposes one shared instance that adapts ArcGIS Pro mapping calls to IMapServices. It wraps the
 * active map view, builds envelopes and spatial references, and packages a layer, a field list and
 * a spatial reference into a QueryRequest. A QueryRequest builds its native QueryFilter lazily
 * from the target's where clause, object IDs, postfix clause, output spatial reference and
 * comma-joined subfields. QueryFilterFor unwraps that filter again for code that needs the native
 * type.
 */
using ArcGIS.Core.Data.Exceptions;
using SoldeVik.TelroDor.Objects.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal sealed class MapQueryProvider : IMapServices, IEntity
{
    /// <summary>
    /// Created once, when the type is first used; the private constructor leaves Instance as the
    /// only way to reach it.
    /// </summary>
    private static readonly IMapServices instance = new MapQueryProvider();
    public static IMapServices Instance
    {
        get
        {
            return instance;
        }
    }

    private MapQueryProvider()
    {
    }

    public IMapHolder ActiveMapView
    {
        get
        {
            // Returns null when no map view is active; otherwise a new MapViewHolder wrapper is
            // built on every read.
            var currentMapView = ArcGIS.Desktop.Mapping.MapView.Active;
            if (currentMapView == null)
                return null;

            return new MapViewHolder(currentMapView);
        }
    }

    public ISourceSettings CreateSourceSettings(IFieldSource2 layer, IEnumerable<string> fieldNames, ISpatialReference? searchGeometry)
        => new QueryRequest(layer, fieldNames, searchGeometry);

    internal ArcGIS.Core.Data.QueryFilter? QueryFilterFor(ISourceSettings queryFilter)
    {
        // Returns null, rather than throwing, for any ISourceSettings that CreateSourceSettings
        // did not create.
        if (queryFilter is not QueryRequest internalQueryFilter)
            return null;

        return internalQueryFilter.Filter;
    }

    public IEnvelope CreateEnvelope(double xMin, double yMin, double xMax, double yMax, ISpatialReference spatialReference)
        => new ArcObjectsEnvelope(ArcGIS.Core.Geometry.EnvelopeBuilderEx.CreateEnvelope(xMin, yMin, xMax, yMax, spatialReference.ToNative()));

    public ISpatialReference CreateSpatialReference(int wkid) => SpatialReferenceFactory.FromWkid(wkid);
    public ISpatialReference CreateSpatialReference(string coordinateSystemWkt) => SpatialReferenceFactory.FromWkt(coordinateSystemWkt);

    internal class QueryRequest : ISourceSettings, IEntity, IValueWrapper<ArcGIS.Core.Data.QueryFilter>
    {
        private readonly IFieldSource2 layer;
        private readonly IEnumerable<string> fieldNames;
        private readonly ISpatialReference searchGeometry;
        private ArcGIS.Core.Data.QueryFilter? nativeQueryFilter;

        public QueryRequest(IFieldSource2 layer, IEnumerable<string> fieldNames, ISpatialReference searchGeometry)
        {
            this.layer = layer;
            this.fieldNames = fieldNames;
            this.searchGeometry = searchGeometry;
        }

        public IFieldSource2 Target => layer;
        public IEnumerable<string> FieldNames => fieldNames;
        public ISpatialReference SpatialReference5 => searchGeometry;

        public ArcGIS.Core.Data.QueryFilter Filter
        {
            get
            {
                // Built on first read and then cached, so later changes to the target's clauses or
                // object IDs are not picked up; a null field list leaves SubFields null.
                nativeQueryFilter ??= new ArcGIS.Core.Data.QueryFilter
                {
                    WhereClause = Target.WhereClause,
                    ObjectIDs = Target.ObjectIds,
                    PostfixClause = Target.PostfixClause,
                    OutputSpatialReference = SpatialReference5.ToNative(),
                    SubFields = FieldNames?.JoinWith(", "),
                };

                return nativeQueryFilter;
            }
        }
    }
}
