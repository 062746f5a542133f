/*
 * Presents an ArcGIS Pro Map as an IMap built from two layer collections plus a name, a spatial
 * reference and two extent values. Create builds the wrapper, attaches the spatial-layer and
 * standalone-table collections, and forwards their change events through a single
 * CollectionChanged event. Release detaches and disposes those collections. Lookups and
 * enumeration search spatial layers before standalone tables, and only the full extent is computed
 * through QueuedTask.Run.
 */
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class MapContentsExtensions
{
    public static IMap GetMapContents(this Map a)
    {
        return MapContents.Create(a);
    }

    internal class MapContents : DisposableBase, IMap, ILayerSource<ILayer>, IAwaitableQuery<ILayer>,
        INotifyCollectionChanged, IEntity, INamed, IWrapper<Map>
    {
        private readonly string _name;
        private ILayerCollection<ISpatialLayer> _layers;
        private ILayerCollection<IRasterLayer> _standaloneTables;
        private readonly ISpatialReference _spatialReference;
        private readonly IValueAsync<IEnvelope> _extent;
        private readonly IValueAsync<IEnvelope> _fullExtent;

        private readonly Map _map;

        internal static IMap Create(Map a)
        {
            // A null map yields a null IMap rather than an exception.
            if (a is null)
            {
                return null;
            }

            // The collections are assigned here, not in the constructor, so an instance built with
            // the constructor alone has null Layers and StandaloneTables.
            MapContents b = new MapContents(a);
            b.Layers = SpatialLayerCollection.Create(a);
            b.StandaloneTables = StandaloneTableCollection.Create(a);

            // Both collections feed one handler, which re-raises the event with this wrapper as
            // the sender.
            b.StandaloneTables.CollectionChanged += b.OnContentsChanged;
            b.Layers.CollectionChanged += b.OnContentsChanged;

            return b;
        }

        public MapContents(Map a)
        {
            _map = a;
            // The name is copied once, so a later rename of the Map does not show in Name.
            _name = _map.Name;
            _spatialReference = SingletonHolder23412.ToSpatialReference(_map.SpatialReference);
            _fullExtent = DeferredFactory.Create<IEnvelope>(GetFullExtentAsync, false);
            _extent = PropertyFactory3.Create<IEnvelope>(GetExtent, true);
        }

        public string Name => _name;

        public ILayerCollection<ISpatialLayer> Layers
        {
            get => _layers;

            private set => _layers = value;
        }

        public ILayerCollection<IRasterLayer> StandaloneTables
        {
            get => _standaloneTables;

            private set => _standaloneTables = value;
        }

        public ISpatialReference SpatialReference6 => _spatialReference;

        /// <summary>
        /// MapSpatialReference returns the view extent value and MapSpatialReferenceTask the full
        /// extent; the IMap members below forward to these.
        /// </summary>
        public IValueAsync<IEnvelope> MapSpatialReference => _extent;

        public IValueAsync<IEnvelope> MapSpatialReferenceTask => _fullExtent;

        public ISpatialReference SpatialReference => SpatialReference6;

        public IValueAsync<IEnvelope> ViewExtentValue => MapSpatialReference;

        public IValueAsync<IEnvelope> FullExtent => MapSpatialReferenceTask;

        public ILayerCollection<IRasterLayer> RasterLayers => StandaloneTables;

        public TaskAwaiter<IEnumerable<Task<ILayer>>> GetAwaiter2()
        {
            return AllLayers.GetAwaiter2();
        }

        public IAwaitableQuery<TResult> OfType<TResult>()
        {
            return AllLayers.OfType<TResult>();
        }

        /// <summary>
        /// Spatial layers are searched first, and tables only when that search returns null, so a
        /// name present in both resolves to the spatial layer.
        /// </summary>
        async Task<ILayer> ILayerSource<ILayer>.FindAsync(string a)
        {
            ILayer layer = await Layers.FindAsync(a);

            if (layer != null)
            {
                return layer;
            }

            return await StandaloneTables.FindAsync(a);
        }

        /// <summary>
        /// Rebuilt on every access, listing spatial layers before standalone tables; GetAwaiter2
        /// and OfType both go through it.
        /// </summary>
        private IAwaitableQuery<ILayer> AllLayers =>
            AsyncSequenceHelpers.Concat<ILayer>(Layers.OfType<ILayer>(), StandaloneTables.OfType<ILayer>());

        private event NotifyCollectionChangedEventHandler ContentsChanged;

        event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
        {
            add => ContentsChanged += value;

            remove => ContentsChanged -= value;
        }

        /// <summary>
        /// Handlers are removed before disposal so the collections no longer raise into this
        /// wrapper; each collection is disposed only if it implements IDisposable.
        /// </summary>
        protected override void Release()
        {
            Layers.CollectionChanged -= OnContentsChanged;
            StandaloneTables.CollectionChanged -= OnContentsChanged;

            if (Layers is IDisposable layers)
            {
                layers.Dispose();
            }

            if (StandaloneTables is IDisposable standaloneTables)
            {
                standaloneTables.Dispose();
            }
        }

        private void OnContentsChanged(object a, NotifyCollectionChangedEventArgs b)
        {
            ContentsChanged?.Invoke(this, b);
        }

        Map IWrapper<Map>.Inner => _map;

        private IEnvelope GetExtent()
        {
            return EnvelopeJsonSerializer.ToEnvelope(MapExtentReader.GetDefaultExtent(_map));
        }

        /// <summary>
        /// GetFullExtent runs on the QueuedTask worker, while GetExtent above has no such wrapper
        /// and runs on whatever thread the extent value calls it.
        /// </summary>
        private Task<IEnvelope> GetFullExtentAsync()
        {
            return QueuedTask.Run(GetFullExtent);
        }

        private IEnvelope GetFullExtent()
        {
            return EnvelopeJsonSerializer.ToEnvelope(MapExtentReader.CalculateFullExtent(_map));
        }
    }
}
