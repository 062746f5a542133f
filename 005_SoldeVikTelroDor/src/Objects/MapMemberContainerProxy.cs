/*
 * Wraps ArcGIS Pro map member collections in container proxies that hand out cached per-member
 * proxies through async collections. The extension methods build a container from a
 * standalone-table edit container, a layer edit container, or any map member sequence paired with
 * a lookup delegate. The base container builds member proxies lazily on first enumeration and
 * caches them under an async lock. It also turns the source's change notifications into its own
 * events, whose items are created in, removed from or looked up in that cache. Editable subclasses
 * run add, remove and move calls on the ArcGIS Pro queued task.
 */
namespace SoldeVik.TelroDor.Objects
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Threading.Tasks;
  using ArcGIS.Desktop.Framework.Threading.Tasks;
  using ArcGIS.Desktop.Mapping;
  using Common;
using SoldeVik.Common;
using SoldeVik.TelroDor.Internal;
  using MapMemberGetter = System.Func<string, bool, ArcGIS.Desktop.Mapping.MapMember>;

  internal static partial class MapMemberContainerProxy
  {
    /// <summary>
    /// The container is constructed before the task is produced, so the base constructor's argument
    /// checks and cast throw synchronously at the call site instead of faulting the returned task.
    /// </summary>
    public static Task<IEditableMapMemberContainer<IStandaloneTable>> ObtainProxy(this IStandaloneTableContainerEdit agpLayerContainerEdit)
    {
      return new AgpEditableStandaloneTableContainerProxy(agpLayerContainerEdit).AsTask();
    }

    public static Task<IEditableMapMemberContainer<ILayer>> ObtainProxy(this ILayerContainerEdit agpLayerContainerEdit)
    {
      return new AgpEditableLayerContainerProxy(agpLayerContainerEdit).AsTask();
    }

    /// <summary>
    /// Find always passes true as the delegate's second argument, and the delegate's result is
    /// matched against the cache.
    /// </summary>
    public static Task<IMapMemberContainer<TMapMember>> ObtainProxy<TMapMember>(this IEnumerable<MapMember> agpMapMembers, MapMemberGetter findAgpMemberFunc)
      where TMapMember : class, IMapMember
    {
      return new AgpMapMemberContainerProxy<TMapMember>(agpMapMembers, findAgpMemberFunc).AsTask();
    }

    private class AgpMapMemberContainerProxy<TMapMember> : ProxyBase, IMapMemberContainer<TMapMember>
      where TMapMember : class, IMapMember
    {
      /// <summary>
      /// Must also implement INotifyCollectionChanged, otherwise the cast in the constructor throws
      /// InvalidCastException.
      /// </summary>
      private readonly IEnumerable<MapMember> _agpMapMembers;
      private readonly MapMemberGetter _findAgpMemberFunc;
      private readonly AsyncLock _asyncLock = new AsyncLock();
      /// <summary>
      /// Null until the first proxy is created; a null cache is what makes enumeration build
      /// proxies from the source.
      /// </summary>
      private IList<TMapMember> _cachedProxies;

      public AgpMapMemberContainerProxy(IEnumerable<MapMember> agpMapMembers, MapMemberGetter findAgpMemberFunc)
      {
        if (agpMapMembers is null)
          throw new ArgumentNullException(nameof(agpMapMembers));
        if (findAgpMemberFunc is null)
          throw new ArgumentNullException(nameof(findAgpMemberFunc));
        this._agpMapMembers = agpMapMembers;
        this._findAgpMemberFunc = findAgpMemberFunc;
        ((INotifyCollectionChanged)this._agpMapMembers).CollectionChanged += this.OnSourceCollectionChanged;
      }

      /// <summary>
      /// Runs the lookup delegate on a thread-pool thread and then searches the cache, so the
      /// result is null when the cache is not built yet or holds no matching proxy.
      /// </summary>
      public async Task<TMapMember> Find(string mapMemberUri)
      {
        return this.FindProxy(await Task.Run(() => this._findAgpMemberFunc(mapMemberUri, true)));
      }

      #region ICollectionChanged

      public event NotifyCollectionChangedEventHandler CollectionChanged;

      /// <summary>
      /// Unsubscribes before disposing cached proxies, so no change notification can touch the
      /// cache while it is being torn down; only proxies implementing IDisposable are disposed, and
      /// the list itself is kept.
      /// </summary>
      protected override void OnDispose()
      {
        lock (this)
        {
          ((INotifyCollectionChanged)this._agpMapMembers).CollectionChanged -= this.OnSourceCollectionChanged;
          if (this.CachedProxies != null)
          {
            foreach (var disposable in this.CachedProxies.OfType<IDisposable>())
              disposable.Dispose();
          }
        }
      }

      #endregion ICollectionChanged

      #region IMapMemberContainer<TMapMember>

      /// <summary>
      /// Makes the container directly awaitable; awaiting yields one task per member proxy.
      /// </summary>
      public TaskAwaiter<IEnumerable<Task<TMapMember>>> GetAwaiter()
      {
        return this.GetAsyncMapMembers().GetAwaiter();
      }

      public IAsyncCollection<TResult> OfType<TResult>()
      {
        return this.GetAsyncMapMembers().OfType<TResult>();
      }

      #endregion IMapMemberContainer<TMapMember>

      protected IAsyncCollection<TMapMember> AddProxies(IEnumerable<MapMember> agpMapMembers)
      {
        return agpMapMembers.ForAsync(x => this.CreateProxyAsync(x), false);
      }

      /// <summary>
      /// The async lock serializes creating the list and appending to it. When the factory yields
      /// null, null is returned and nothing is cached.
      /// </summary>
      protected async Task<TMapMember> CreateProxyAsync(MapMember agpMapMember)
      {
        using (await this._asyncLock)
        {
          if (this.CachedProxies == null)
            this.CachedProxies = new List<TMapMember>();
          var proxy = await MapMemberProxy.ObtainProxy<TMapMember>(agpMapMember);
          if (proxy != null)
            this.CachedProxies.Add(proxy);
          return proxy;
        }
      }

      /// <summary>
      /// Lazy iterator, so nothing is removed until the caller enumerates it. Each proxy is
      /// disposed when iteration moves past it; a non-null proxy implies the cache exists, because
      /// FindProxy returns null on a null cache.
      /// </summary>
      protected IEnumerable<TMapMember> RemoveProxies(IEnumerable<MapMember> agpMapMembers)
      {
        foreach (var originItem in agpMapMembers)
        {
          var proxy = this.FindProxy(originItem);
          using (proxy as IDisposable)
          {
            if (proxy != null)
            {
              this.CachedProxies.Remove(proxy);
            }
            yield return proxy;
          }
        }
      }

      private IList<TMapMember> CachedProxies
      {
        get { return this._cachedProxies; }
        set { this._cachedProxies = value; }
      }

      /// <summary>
      /// Example: the first await on a source of three layers creates three proxies and fills the
      /// cache, and a later await reuses that list without touching the source. An existing but
      /// empty list still counts as built.
      /// </summary>
      private IAsyncCollection<TMapMember> GetAsyncMapMembers()
      {
        var proxies = this.CachedProxies;
        return
          (
            (proxies != null) ? proxies.ForAsync(false) : null
          )
          ??
          this.AddProxies(this._agpMapMembers);
      }

      /// <summary>
      /// Only cached items implementing IProxy&lt;MapMember&gt; are tested; a match that is not a
      /// TMapMember comes back as null through the as cast.
      /// </summary>
      private TMapMember FindProxy(MapMember agpMapMember)
      {
        return this.CachedProxies?.OfType<IProxy<MapMember>>()
                   .FirstOrDefault(mapMember => ProxyHelper.Contains(mapMember, agpMapMember)) as TMapMember;
      }

      /// <summary>
      /// The handler is copied first so an unsubscribe between the check and the call cannot leave
      /// it null. Every exception is swallowed, because one escaping an async void method would be
      /// rethrown on the synchronization context. With no subscribers, the notification is not
      /// translated and the cache stays as it is.
      /// </summary>
      private async void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
      {
        try
        {
          var eventHandler = this.CollectionChanged;
          if (eventHandler != null)
          {
            var eventArgs = await args.GetAsyncEventArgs<TMapMember>(this.ProxyFactory);
            eventHandler(this, eventArgs);
          }
        }
        catch
        {
        }
      }

      /// <summary>
      /// Maps each notification action to a cache operation: Create builds and caches, Remove
      /// evicts and disposes, Get only looks up. Any other action throws, and Cast throws on items
      /// that are not MapMember.
      /// </summary>
      private IAsyncCollection<TMapMember> ProxyFactory(System.Collections.IEnumerable originItems, ActionOnProxy action)
      {
        IEnumerable<MapMember> agpMapMembers = originItems.Cast<MapMember>();
        switch (action)
        {
          case ActionOnProxy.Create:
            return this.AddProxies(agpMapMembers);

          case ActionOnProxy.Remove:
            return this.RemoveProxies(agpMapMembers).ForAsync(false);

          case ActionOnProxy.Get:
            return agpMapMembers.Select(this.FindProxy).ForAsync(false);

          default:
            throw new InvalidOperationException();
        }
      }

    } // AgpMapMemberContainerProxy

    private sealed partial class AgpEditableStandaloneTableContainerProxy : AgpMapMemberContainerProxy<IStandaloneTable>,
                                                                            IEditableMapMemberContainer<IStandaloneTable>
    {
      private readonly IStandaloneTableContainerEdit _agpStandaloneTableContainerEdit;

      /// <summary>
      /// The table is created on the queued task, as ArcGIS Pro requires for such calls, and its
      /// proxy is then created and cached through CreateProxyAsync.
      /// </summary>
      public Task<IStandaloneTable> AddByUri(Uri uri)
      {
        return QueuedTask.Run(() => this.CreateProxyAsync(
                                      StandaloneTableFactory.Instance.CreateStandaloneTable(uri, this._agpStandaloneTableContainerEdit)));
      }

      /// <summary>
      /// Passes the unwrapped StandaloneTable to the edit container; the cache is not changed here.
      /// </summary>
      public Task Remove(IStandaloneTable standaloneTable)
      {
        return QueuedTask.Run(
                              () =>
                                this._agpStandaloneTableContainerEdit.RemoveStandaloneTable(
                                                                             MapMemberHelper
                                                                               .GetOriginMapMember<StandaloneTable>(standaloneTable)));
      }

      /// <summary>
      /// The Select is lazy, so each proxy is unwrapped only when RemoveStandaloneTables enumerates
      /// it inside the queued task.
      /// </summary>
      public Task RemoveRange(IEnumerable<IStandaloneTable> standaloneTables)
      {
        return QueuedTask.Run(
                              () =>
                                this._agpStandaloneTableContainerEdit.RemoveStandaloneTables(
                                                                                  standaloneTables.Select(
                                                                                    MapMemberHelper
                                                                                      .GetOriginMapMember
                                                                                        <StandaloneTable>)));
      }
    } // AgpEditableStandaloneTableContainerProxy

    private sealed partial class AgpEditableLayerContainerProxy : AgpMapMemberContainerProxy<ILayer>, IEditableMapMemberContainer<ILayer>, IMoving<ILayer>
    {
      private readonly ILayerContainerEdit _agpLayerContainerEdit;

      /// <summary>
      /// AutoArrange lets ArcGIS Pro choose the new layer's place in the drawing order.
      /// </summary>
      public Task<ILayer> AddByUri(Uri uri)
      {
        return QueuedTask.Run(
                              () => this.CreateProxyAsync(
                                      LayerFactory.Instance.CreateLayer(uri, this._agpLayerContainerEdit, LayerPosition.AutoArrange)));
      }

      public Task Remove(ILayer layer)
      {
        return QueuedTask.Run(
                              () => this._agpLayerContainerEdit.RemoveLayer(MapMemberHelper.GetOriginMapMember<Layer>(layer)));
      }

      /// <summary>
      /// As with the table variant, the lazy Select is unwrapped inside the queued task.
      /// </summary>
      public Task RemoveRange(IEnumerable<ILayer> layers)
      {
        return QueuedTask.Run(
                              () =>
                                this._agpLayerContainerEdit.RemoveLayers(
                                                                        layers.Select(MapMemberHelper.GetOriginMapMember<Layer>)));
      }

      /// <summary>
      /// The position is passed straight to MoveLayer without any range check here.
      /// </summary>
      public Task Move(ILayer layer, int position)
      {
        return QueuedTask.Run(
                              () => this._agpLayerContainerEdit.MoveLayer(MapMemberHelper.GetOriginMapMember<Layer>(layer), position));
      }
    } // AgpEditableLayerContainerProxy
  } // MapMemberContainerProxy
}
