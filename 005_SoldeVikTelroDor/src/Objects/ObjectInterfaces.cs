/*
 * Describes map content as proxies: maps, views, layers, standalone tables and containers of them.
 * Nearly every value is read by awaiting IAsyncValue.Get rather than read from a plain property.
 * Writable values go through IMutableAsyncValue.Set or task-returning setters. Containers
 * enumerate members as async sequences, raise collection-change events, and Find a member by a URI
 * string like the one IMapMember.Uri yields. IRuntime is the internal factory for query filters,
 * envelopes, coordinates and spatial references, and it opens datastores by path.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Objects
{
    /// <summary>
    /// Wraps a value that can only be read asynchronously; callers await the task that Get returns.
    /// </summary>
    public interface IAsyncValue<TValue>
    {
        Task<TValue> Get();
    }

    public interface IBasicRasterLayer : INamedAsync, IProxy, IScaleBounds, ILayer, IMapMember, ITocItem
    {
        IAsyncValue<IRaster> Raster { get; }
    }

    internal interface ICompositeLayer : INotifyCollectionChanged, IAsyncSequence<ILayer>, IMapMemberContainer<ILayer>, INamedAsync, IProxy, IScaleBounds, ILayer, IMapMember, ITocItem
    {
        IAsyncSequence<ILayer> Layers { get; }
    }

    public interface IDisplayRowSet<TRow> where TRow : IRow
    {
        IAsyncSequence<TRow> Search(IQueryFilter queryFilter);

        /// <summary>
        /// mode names how the rows matching queryFilter are combined: New, Intersection, Union,
        /// Difference or SymmetricDifference. Unlike the IRowSet overload, queryFilter has no
        /// default here.
        /// </summary>
        Task<IRowSet<TRow>> Select(IQueryFilter queryFilter, SetOperation mode);

        IAsyncValue<bool> IsEditable { get; }

        IAsyncValue<bool> IsSelectable { get; }
    }

    public interface IEditableMapMemberContainer<TMapMember> : INotifyCollectionChanged, IAsyncSequence<TMapMember>, IMapMemberContainer<TMapMember>, IProxy
        where TMapMember : class, IMapMember
    {
        /// <summary>
        /// Adds a member from a URI and returns the member that results; RemoveRange removes
        /// several members in one call.
        /// </summary>
        Task<TMapMember> AddByUri(Uri uri);

        Task Remove(TMapMember mapMember);

        Task RemoveRange(IEnumerable<TMapMember> mapMembers);
    }

    /// <summary>
    /// Adds label visibility, label classes and the underlying feature class to IFeatureLayerBase;
    /// the other listed interfaces are already inherited through that base.
    /// </summary>
    public interface IFeatureLayer : IDisplayRowSet<IFeature>, IRowSet<IFeature>, IAsyncSequence<IFeature>, INamedAsync, IProxy, IScaleBounds, IFeatureLayerBase, ILayer, IMapMember, ITocItem, IFieldsContainer
    {
        IAsyncValue<bool> IsLabelVisible { get; }

        Task<IReadOnlyCollection<ILabelClass>> GetLabelClasses();

        Task<IFeatureClass> GetFeatureClass();
    }

    public interface IFeatureLayerBase : IDisplayRowSet<IFeature>, IRowSet<IFeature>, IAsyncSequence<IFeature>, INamedAsync, IProxy, IScaleBounds, ILayer, IMapMember, ITocItem, IFieldsContainer
    {
        /// <summary>
        /// ShapeType is a plain property, unlike most layer values, so it is read without awaiting.
        /// </summary>
        GeometryType ShapeType { get; }

        IAsyncValue<int> SelectionCount { get; }

        Task<IEnvelope> QueryExtent(bool useSelection);
    }

    public interface ILayer : INamedAsync, IProxy, IScaleBounds, IMapMember, ITocItem
    {
        string MapPath { get; }

        IAsyncValue<ISpatialReference> SpatialReference { get; }
    }

    public interface IMap : INotifyCollectionChanged, IMapMemberContainer<IMapMember>, IAsyncSequence<IMapMember>, IProxy
    {
        /// <summary>
        /// Unlike INamedAsync.Name, the map's name is mutable, so renaming goes through Set.
        /// </summary>
        IMutableAsyncValue<string> Name { get; }

        IEditableMapMemberContainer<ILayer> Layers { get; }

        IEditableMapMemberContainer<IStandaloneTable> StandaloneTables { get; }

        IAsyncValue<ISpatialReference> SpatialReference { get; }

        IAsyncValue<IEnvelope> InitialExtent { get; }

        IAsyncValue<IEnvelope> FullExtent { get; }
    }

    public interface IMapMember : INamedAsync, IProxy
    {
        IAsyncValue<string> Uri { get; }
    }

    public interface IMapMemberContainer<TMapMember> : INotifyCollectionChanged, IAsyncSequence<TMapMember>, IProxy
        where TMapMember : class, IMapMember
    {
        Task<TMapMember> Find(string mapMemberUri);
    }

    public interface IMapSource : IProxy
    {
        IAsyncValue<IMap> Map { get; }
    }

    public interface IMapView : IProxy, IMapSource
    {
        IAsyncValue<double> Scale { get; }

        IAsyncValue<IEnvelope> CurrentExtent { get; }

        IAsyncValue<ILayer[]> SelectedLayers { get; }

        IAsyncValue<IStandaloneTable[]> SelectedStandaloneTables { get; }
    }

    /// <summary>
    /// in makes TObject contravariant, so a mover declared for a base proxy type also serves any
    /// derived proxy type.
    /// </summary>
    internal interface IMoving<in TObject> where TObject : IProxy
    {
        Task Move(TObject mapMember, int position);
    }

    public interface IMutableAsyncValue<TValue> : IAsyncValue<TValue>
    {
        Task Set(TValue newValue);
    }

    public interface INamed
    {
        string Name { get; }
    }

    public interface INamedAsync
    {
        IAsyncValue<string> Name { get; }
    }

    /// <summary>
    /// out makes the interface covariant, so a proxy whose Origin is a derived type can stand where
    /// a proxy of the base type is expected.
    /// </summary>
    internal interface IProxy<out TAgpObject> : IProxy
    {
        TAgpObject Origin { get; }
    }

    internal interface IRuntime : IProxy
    {
        Task<IDatastoreInfo> OpenDatastore(string path);

        IQueryFilter CreateQueryFilter(QueryClauses clauses, IEnumerable<string> fieldNames, ISpatialReference outputSpatialReference);

        IAsyncValue<IMapSource> MapSource { get; }

        Task<IEnvelope> CreateEnvelope(double xMin, double yMin, double xMax, double yMax, ISpatialReference spatialReference);

        /// <summary>
        /// baseEnvelope defaults to null, so this overload can be called with just two coordinates
        /// and a spatial reference.
        /// </summary>
        Task<IEnvelope> CreateEnvelope(ICoordinate minCoordinate, ICoordinate maxCoordinate, ISpatialReference spatialReference, IEnvelope baseEnvelope = null);

        Task<IEnvelope> CreateEnvelope(ISpatialReference spatialReference);

        Task<ICoordinate> CreateCoordinate(double x, double y, double z, double m);

        Task<ISpatialReference> CreateSpatialReference(int wkId);

        Task<ISpatialReference> CreateSpatialReference(string wkt);
    }

    public interface IScaleBounds
    {
        /// <summary>
        /// The scale bounds are read synchronously, but changing them goes through the
        /// task-returning SetMinScale and SetMaxScale.
        /// </summary>
        double MinScale { get; }

        double MaxScale { get; }

        Task SetMinScale(double scale);

        Task SetMaxScale(double scale);
    }

    public interface IStandaloneTable : IDisplayRowSet<IRow>, IRowSet<IRow>, IAsyncSequence<IRow>, INamedAsync, IProxy, IMapMember, ITocItem, IFieldsContainer
    {
        Task<ITable> GetTable();

        IAsyncValue<int> SelectionCount { get; }
    }

    public interface ITocItem : INamedAsync, IProxy
    {
        bool HasSubItems { get; }

        IEnumerable<ITocItem> SubItems { get; }
    }

    /// <summary>
    /// New is 0, so default(SetOperation) is New.
    /// </summary>
    public enum SetOperation
    {
        New = 0,
        Intersection = 1,
        Union = 2,
        Difference = 3,
        SymmetricDifference = 4
    }
}
