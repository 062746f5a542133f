/*
 * Adapts ArcGIS Pro layer and standalone-table containers into collections of typed wrapper
 * objects. ProxyCollection keeps a lazily built cache of wrappers, one for each map member the
 * wrapper factory can wrap. It listens to the container's change notifications and raises them
 * again with wrappers in place of map members. The two sealed subclasses add loading from a URI,
 * removal and, for layers, reordering, each running the container edit on the ArcGIS queued task.
 * Disposing the collection unsubscribes from the container and disposes the cached wrappers that
 * implement IDisposable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class ContainerExtensions
{
    public static ILayerCollection<ISpatialLayer> AsLayerCollection(this ILayerContainerEdit container)
        => new LayerCollection(container);

    public static ILayerCollection<IRasterLayer> AsTableCollection(this IStandaloneTableContainerEdit container)
        => new StandaloneTableCollection(container);

    /// <summary>
    /// The create delegate receives a name and a flag; FindAsync always passes true for the flag.
    /// </summary>
    public static ILayerSource<T> ToProxyCollection<T>(this IEnumerable<MapMember> map, Func<string, bool, MapMember> create) where T : class, ILayer
        => new ProxyCollection<T>(map, create);

    private sealed class LayerCollection :
        ProxyCollection<ISpatialLayer>,
        ILayerCollection<ISpatialLayer>,
        ILayerSource<ISpatialLayer>,
        IAwaitableQuery<ISpatialLayer>,
        INotifyCollectionChanged,
        IEntity,
        IProcessor<ISpatialLayer>
    {
        /// <summary>
        /// The base constructor casts container.Layers to INotifyCollectionChanged to subscribe, so
        /// that collection must implement it; FindLayer serves as the name lookup.
        /// </summary>
        public LayerCollection(ILayerContainerEdit container) : base(container.Layers, container.FindLayer) {
            this._container = container;
        }

        private readonly ILayerContainerEdit _container;

        public Task<ISpatialLayer> LoadAsync(Uri uri) {
            // Creates the layer at index 0 of the container on the queued task, wraps that single
            // layer and yields the first result. The result may be null if the wrapper factory
            // returns none. Any wrapper created here is also added to the cache.
            return QueuedTask.Run(() => AsyncSequenceHelpers.FirstOrDefaultAsync<ISpatialLayer>(
                this.CreateProxies(ObjectExtensions.ToSingleSequence<Layer>(LayerFactory.Instance.CreateLayer(uri, this._container, 0, ""))),
                (Func<ISpatialLayer, bool>)null));
        }

        public Task Remove(ISpatialLayer item) {
            return QueuedTask.Run(() => {
                this._container.RemoveLayer(MapMemberExtensions.ToMapMember<Layer>(item));
            });
        }

        public Task RemoveRange(IEnumerable<ISpatialLayer> items) {
            return QueuedTask.Run(() => {
                this._container.RemoveLayers(items.Select(MapMemberExtensions.ToMapMember<Layer>));
            });
        }

        /// <summary>
        /// Moves the underlying layer to index pos within the container.
        /// </summary>
        public Task ApplyAsync(ISpatialLayer item, int pos) {
            return QueuedTask.Run(() => {
                this._container.MoveLayer(MapMemberExtensions.ToMapMember<Layer>(item), pos);
            });
        }
    }

    private sealed class StandaloneTableCollection :
        ProxyCollection<IRasterLayer>,
        ILayerCollection<IRasterLayer>,
        ILayerSource<IRasterLayer>,
        IAwaitableQuery<IRasterLayer>,
        INotifyCollectionChanged,
        IEntity
    {
        /// <summary>
        /// The lookup ignores the boolean flag, so a table is found by name alone.
        /// </summary>
        public StandaloneTableCollection(IStandaloneTableContainerEdit container) : base(container.StandaloneTables, (name, _) => container.FindStandaloneTable(name)) {
            this._container = container;
        }

        private readonly IStandaloneTableContainerEdit _container;

        public Task<IRasterLayer> LoadAsync(Uri uri) {
            return QueuedTask.Run(() => AsyncSequenceHelpers.FirstOrDefaultAsync<IRasterLayer>(
                this.CreateProxies(ObjectExtensions.ToSingleSequence<StandaloneTable>(StandaloneTableFactory.Instance.CreateStandaloneTable(uri, this._container, 0, ""))),
                (Func<IRasterLayer, bool>)null));
        }

        public Task Remove(IRasterLayer item) {
            return QueuedTask.Run(() => {
                this._container.RemoveStandaloneTable(MapMemberExtensions.ToMapMember<StandaloneTable>(item));
            });
        }

        public Task RemoveRange(IEnumerable<IRasterLayer> items) {
            return QueuedTask.Run(() => {
                this._container.RemoveStandaloneTables(items.Select(MapMemberExtensions.ToMapMember<StandaloneTable>));
            });
        }
    }

    private class ProxyCollection<T> :
        DisposableBase,
        ILayerSource<T>,
        IAwaitableQuery<T>,
        INotifyCollectionChanged,
        IEntity where T : class, ILayer
    {
        /// <param name="map">The <see cref="ArcGIS.Desktop.Mapping.MapMember"/>s to proxy.</param>
        public ProxyCollection(IEnumerable<MapMember> map, Func<string, bool, MapMember> create) {
            // Both arguments are checked before subscribing, so a failed construction leaves no
            // event handler attached.
            if( map is null )
                throw new ArgumentNullException("");
            if( create is null )
                throw new ArgumentNullException("");

            this._map = map;
            this._create = create;
            ((INotifyCollectionChanged)this._map).CollectionChanged += this.OnMapMembersChanged;
        }

        private readonly IEnumerable<MapMember> _map;
        private readonly Func<string, bool, MapMember> _create;
        private readonly AsyncLock _lock = new AsyncLock();

        /// <summary>
        /// Stays null until the first Proxy(MapMember) call, and until then FindProxy returns null.
        /// </summary>
        private IList<T> _proxyList = null!;

        public async Task<T> FindAsync(string name) {
            // Runs the container lookup on the thread pool, then returns only a wrapper that is
            // already cached. A member that was never wrapped, or a name with no match, gives
            // null.
            var mapMember = await Task.Run(() => this._create(name, true));
            return this.FindProxy(mapMember);
        }

        // Raise the `CollectionChanged` event if it has been handled by some other consumer
        private async void OnMapMembersChanged(object sender, NotifyCollectionChangedEventArgs e) {
            try {
                // Translates the container change into one about wrappers, using
                // Proxy(IEnumerable, ListChangeKind) to map the changed items. Any exception is
                // swallowed, and then no event is raised. This includes the one thrown for an
                // unsupported change kind.
                this.CollectionChanged?.Invoke(this, await CollectionChangeExtensions.ProcessChangeAsync<T>(e, this.Proxy));
            } catch {
            }
        }

        public TaskAwaiter<IEnumerable<Task<T>>> GetAwaiter2() => this._OER().GetAwaiter2();

        private IAwaitableQuery<T> _OER() {
            var list = this._proxyList;
            // Once the cache exists it is replayed as it stands; before that, awaiting wraps every
            // member of the container and so fills the cache. For example, a container with three
            // layers builds three wrappers on the first await, and later awaits reuse those three.
            return (list is not null ? AsyncSequenceHelpers.ToAsyncSequence<T>(list, false) : null) ?? this.CreateProxies(this._map);
        }

        public IAwaitableQuery<TResult> OfType<TResult>() => this._OER().OfType<TResult>();

        protected IAwaitableQuery<T> CreateProxies(IEnumerable<MapMember> mapMembers) => AsyncSequenceHelpers.SelectAsyncEach<MapMember, T>(mapMembers, this.Proxy, false);

        protected IEnumerable<T> EnumerateProxies(IEnumerable<MapMember> mapMembers) {
            foreach( var mapMember in mapMembers ) {
                var proxy = this.FindProxy(mapMember);
                // Each removed wrapper is taken out of the cache and yielded. The finally block
                // disposes it once the consumer moves past it or stops enumerating, so consumers
                // must not keep it.
                try {
                    if( proxy is not null )
                        this._proxyList.Remove(proxy);
                    yield return proxy;
                } finally {
                    (proxy as IDisposable)?.Dispose();
                }
            }
        }

        // note that this may return NULL
        private async Task<T> Proxy(MapMember mapMember) {
            // The async lock serialises creating the cache and adding to it, since several members
            // may be wrapped at once while a change is processed.
            using( await this._lock ) {
                this._proxyList ??= [];

                var proxy = LayerWrapperFactory.GetWrapper<T>(mapMember);
                if( proxy is not null )
                    this._proxyList.Add(proxy);
                return proxy;
            }
        }

        private IAwaitableQuery<T> Proxy(IEnumerable collection, ListChangeKind which) {
            var list = collection.Cast<MapMember>();

            // Added members get new wrappers. Removed ones are taken from the cache and disposed.
            // Replaced ones are looked up in the cache without creating any. Other change kinds
            // throw.
            switch( which ) {
                case ListChangeKind.Added:
                    return this.CreateProxies(list);
                case ListChangeKind.Remove:
                    return AsyncSequenceHelpers.ToAsyncSequence<T>(this.EnumerateProxies(list), false);
                case ListChangeKind.Replaced:
                    return AsyncSequenceHelpers.ToAsyncSequence<T>(list.Select(mapMember => this.FindProxy(mapMember)), false);
                default:
                    throw new ArgumentOutOfRangeException(nameof(which));
            }
        }

#region `INotifyCollectionChanged`

        public event NotifyCollectionChangedEventHandler CollectionChanged;

#endregion

#region `IDisposable`

        protected override void Release()
        {
            // Unsubscribes before disposing, so later container changes no longer reach this
            // collection.
            lock( this ) {
                ((INotifyCollectionChanged)this._map).CollectionChanged -= this.OnMapMembersChanged;

                if( this._proxyList is not null ) {
                    foreach( var IDisposable in this._proxyList.OfType<IDisposable>() )
                        IDisposable.Dispose();
                }
            }
        }

#endregion

        private T FindProxy(MapMember mapMember) {
            if( this._proxyList is null )
                return null;
            // Matches on the wrapped MapMember using ==; a wrapper that does not implement
            // IValueWrapper<MapMember> is never found.
            return this._proxyList.OfType<IValueWrapper<MapMember>>().FirstOrDefault(proxy => proxy.Value == mapMember) as T;
        }
    }
}
