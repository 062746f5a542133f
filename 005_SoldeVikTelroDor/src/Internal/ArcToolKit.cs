/*
 * Declares the map model: a service that builds envelopes, spatial references and source settings,
 * a holder that exposes the active map, and a layer tree in which every node is named and may be a
 * group with children. Layer types are built by stacking many inherited interfaces, so one type
 * can be a spatial layer, a queryable record table and a layer collection all at once. Several
 * extents and counts are read through IValueAsync and have to be awaited.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal interface IMapServices : IEntity
    {
        ISourceSettings CreateSettings(IFieldSource2 source, IEnumerable<string> fieldNames, ISpatialReference spatialReference);

        IMapHolder ActiveMap { get; }

        /// <summary>
        /// The arguments interleave the axes (xMin, yMin, xMax, yMax), unlike the XMin, XMax, YMin,
        /// YMax grouping of IEnvelope's properties, so passing them in property order builds a
        /// different box.
        /// </summary>
        IEnvelope CreateEnvelope(double xMin, double yMin, double xMax, double yMax, ISpatialReference spatialReference);

        /// <summary>
        /// There are two overloads: one looks up the spatial reference by an integer WKID and the
        /// other by a WKT string.
        /// </summary>
        ISpatialReference GetSpatialReference(int wkid);

        ISpatialReference GetSpatialReference(string wkt);
    }

    public interface IMapHolder : IEntity
    {
        IMap Map { get; }
    }

    internal interface IMapContext : IMapHolder, IEntity
    {
        double MapScale { get; }

        IEnvelope ViewExtent { get; }

        ISpatialLayer[] SelectedLayers { get; }

        IRasterLayer[] RasterLayerArray { get; }
    }

    public interface IMapNode : IEntity, INamed
    {
        bool IsGroup { get; }

        IEnumerable<IMapNode> ChildMembers { get; }
    }

    public interface IMap : ILayerSource<ILayer>, IAwaitableQuery<ILayer>, INotifyCollectionChanged, IEntity, INamed
    {
        ILayerCollection<ISpatialLayer> Layers { get; }

        ILayerCollection<IRasterLayer> RasterLayers { get; }

        ISpatialReference SpatialReference { get; }

        IValueAsync<IEnvelope> ViewExtentValue { get; }

        IValueAsync<IEnvelope> FullExtent { get; }
    }

    public interface IOffsetPosition
    {
        double MinScale { get; }

        double MaxScale { get; }

        Task MoveX(double offset);

        Task SetMaxScale(double offset);
    }

    public interface ILayerCollection<T> : ILayerSource<T>, IAwaitableQuery<T>, INotifyCollectionChanged, IEntity where T : class, ILayer
    {
        Task<T> LoadAsync(Uri uri);

        Task Remove(T layer);

        Task RemoveRange(IEnumerable<T> layers);
    }

    public interface ILayerSource<T> : IAwaitableQuery<T>, INotifyCollectionChanged, IEntity where T : class, ILayer
    {
        Task<T> FindAsync(string name);
    }

    public interface ILayer : IMapNode, IEntity, INamed
    {
        string MapPath { get; }

        string Uri { get; }
    }

    internal interface IFeatureLayer : ISpatialLayer, ILayer, IMapNode, IEntity, INamed, IOffsetPosition
    {
        IValueAsync<IHasGeometryType> RasterInfo { get; }
    }

    /// <summary>
    /// This interface is itself a spatial layer and also a source of spatial layers, which lets
    /// spatial layers nest inside one another.
    /// </summary>
    internal interface TocAnnotationItem : ISpatialLayer, ILayer, IMapNode, IEntity, INamed, IOffsetPosition, ILayerSource<ISpatialLayer>, IAwaitableQuery<ISpatialLayer>, INotifyCollectionChanged
    {
        IAwaitableQuery<ISpatialLayer> Layers { get; }
    }

    public interface ILayerQuery<T> : ISelectionInfo where T : IBaseRecord
    {
        IAwaitableQuery<T> GetItems(ISourceSettings settings);

        Task<ISelectableTable<T>> SelectAsync(ISourceSettings settings, WriteMode mode);
    }

    public interface ISelectionInfo
    {
        IValueAsync<long> SelectionCount { get; }

        bool IsEditable { get; }
    }

    /// <summary>
    /// Extends IGeometryLayer and adds label state, the label classes and recordset access.
    /// </summary>
    internal interface IFeatureDataLayer : IGeometryLayer, ISpatialLayer, ILayer, IMapNode, IEntity, INamed, IOffsetPosition, FeatureSource3, ISelectionInfo, IRowCount, ILayerQuery<IShapedRecord>, ISelectableTable<IShapedRecord>, IAwaitableQuery<IShapedRecord>
    {
        bool HasLabels { get; }

        IReadOnlyCollection<ILabelClass> GetFieldList();

        Task<RecordsetDescriptor> GetRecordsetAsync();
    }

    internal interface IGeometryLayer : ISpatialLayer, ILayer, IMapNode, IEntity, INamed, IOffsetPosition, FeatureSource3, ISelectionInfo, IRowCount, ILayerQuery<IShapedRecord>, ISelectableTable<IShapedRecord>, IAwaitableQuery<IShapedRecord>
    {
        GeometryType ShapeType { get; }

        /// <summary>
        /// The result is typed as an envelope, so callers get bounds rather than a shape.
        /// </summary>
        Task<IEnvelope> GetGeometryAsync(bool selectedOnly);
    }

    /// <summary>
    /// The root combines TocAnnotationItem with ILayerCollection of spatial layers, IProcessor of
    /// spatial layers and ILayerSource of any layer, so it can find layers of any kind, load and
    /// remove spatial layers, and apply work to each item with its index.
    /// </summary>
    internal interface IMapRoot : TocAnnotationItem, ISpatialLayer, ILayer, IMapNode, IEntity, INamed, IOffsetPosition, ILayerSource<ISpatialLayer>, IAwaitableQuery<ISpatialLayer>, INotifyCollectionChanged, IProcessor<ISpatialLayer>, ILayerCollection<ISpatialLayer>, ILayerSource<ILayer>, IAwaitableQuery<ILayer>
    {
        IAwaitableQuery<IRasterLayer> TableCollection { get; }
    }

    public interface ISpatialLayer : ILayer, IMapNode, IEntity, INamed, IOffsetPosition
    {
        IValueAsync<ISpatialReference> SpatialReferenceSource { get; }
    }

    /// <summary>
    /// Its queries yield IBaseRecord items, whereas the geometry layers yield IShapedRecord.
    /// </summary>
    public interface IRasterLayer : FeatureSource3, ILayer, IMapNode, IEntity, INamed, ISelectionInfo, IRowCount, ILayerQuery<IBaseRecord>, ISelectableTable<IBaseRecord>, IAwaitableQuery<IBaseRecord>
    {
        Task<RasterDescriptor2> GetDescriptorAsync();
    }
}
