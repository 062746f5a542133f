/*
 * Wraps an ArcGIS Pro Map so that an add-in can read it asynchronously. Create builds the proxy,
 * awaits the layer and stand-alone table containers, and then subscribes to their change events,
 * which are re-raised as the proxy's own CollectionChanged. The name, spatial reference and
 * extents are held as async values that are built from the wrapped map. Enumeration, OfType and
 * Find all treat layers first and tables second. Disposal unsubscribes from both containers before
 * disposing of them.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

using SoldeVik.Common;
using SoldeVik.TelroDor.Objects.Geometry;

#endregion

namespace SoldeVik.TelroDor.Objects
{
    internal static class MapProxy
    {
        #region Public Methods

        /// <summary>
        /// The returned task completes only after Create has loaded both member containers.
        /// </summary>
        public static Task<IMap> ObtainProxy(this Map agpMap) => AgpMapProxy.Create(agpMap);

        #endregion

        private class AgpMapProxy : ProxyBase,
                                    INotifyCollectionChanged,
                                    IMapMemberContainer<IMapMember>,
                                    IProxy<Map>,
                                    IMap
        {
            #region Private Fields

            private readonly IMutableAsyncValue<string> _name;
            private IEditableMapMemberContainer<ILayer> _layers;
            private IEditableMapMemberContainer<IStandaloneTable> _standaloneTables;
            private readonly IAsyncValue<ISpatialReference> _spatialReference;
            private readonly IAsyncValue<IEnvelope> _initialExtent;
            private readonly IAsyncValue<IEnvelope> _fullExtent;

            private readonly Map _origin;

            #endregion

            #region Public Constructors

            /// <summary>
            /// Callers need this factory rather than the bare constructor. The constructor leaves
            /// Layers and StandaloneTables unset, and Find, enumeration and OnDispose all use them
            /// without a null check.
            /// </summary>
            public static async Task<IMap> Create(Map agpMap)
            {
                // Initialize the class
                var mapProxy = new AgpMapProxy(agpMap);

                // Obtain layers
                mapProxy.Layers = await agpMap.ObtainLayersProxy().Fast();

                // Obtain tables
                mapProxy.StandaloneTables = await agpMap.ObtainStandaloneTablesProxy().Fast();

                // Attach to the container event handlers
                mapProxy.Layers.CollectionChanged += mapProxy.OnCollectionChanged;
                // Subscription happens only after both containers are assigned, so every forwarded
                // change comes from a fully built proxy.
                mapProxy.StandaloneTables.CollectionChanged += mapProxy.OnCollectionChanged;

                return mapProxy;
            }

            public AgpMapProxy(Map agpMap)
            {
                // Store the parameters
                _origin = agpMap;

                // Create the asynchronous properties
                _name = AgpAsyncProperty.CreateMutableAsyncProp(() => _origin.Name, true);
                _spatialReference = AgpAsyncProperty.CreateAsyncProp(ObtainSpatialReference, true);
                _initialExtent = AgpAsyncProperty.CreateAsyncProp(ObtainInitialExtent, true);
                // Unlike the other values, the full extent goes through AsyncValue. Its getter,
                // ObtainFullExtent, schedules the work on the MCT itself.
                _fullExtent = AsyncValue.CreateAsyncValue(ObtainFullExtent, false);
            }

            #endregion

            #region IMap Implementation

            public IMutableAsyncValue<string> Name => _name;

            public IEditableMapMemberContainer<ILayer> Layers
            {
                get => _layers;
                private set => _layers = value;
            }

            public IEditableMapMemberContainer<IStandaloneTable> StandaloneTables
            {
                get => _standaloneTables;
                private set => _standaloneTables = value;
            }

            public IAsyncValue<ISpatialReference> SpatialReference => _spatialReference;

            public IAsyncValue<IEnvelope> InitialExtent => _initialExtent;

            public IAsyncValue<IEnvelope> FullExtent => _fullExtent;

            #endregion

            #region IMapMemberContainer<IMapMember> Implementation

            /// <summary>
            /// Awaiting the proxy yields one task per layer, followed by one task per stand-alone
            /// table.
            /// </summary>
            public TaskAwaiter<IEnumerable<Task<IMapMember>>> GetAwaiter() => MapMembers.GetAwaiter();

            public IAsyncCollection<TResult> OfType<TResult>() => MapMembers.OfType<TResult>();

            /// <summary>
            /// The two lookups run one after the other, not in parallel. If a URI matched both a
            /// layer and a table, the layer would be returned. If neither matches, the result is
            /// null.
            /// </summary>
            async Task<IMapMember> IMapMemberContainer<IMapMember>.Find(string mapMemberUri)
            {
                // Look for a matching layer
                var layerTask = Layers.Find(mapMemberUri);
                var layer = await layerTask;
                if (layer != null)
                    return layer;

                // Look for a matching table
                var tableTask = StandaloneTables.Find(mapMemberUri);
                var table = await tableTask;
                if (table != null)
                    return table;

                return null;
            }

            #endregion

            #region INotifyCollectionChanged Implementation

            /// <summary>
            /// The event is private and exposed only through the explicit interface implementation
            /// below. Listeners must therefore treat the proxy as INotifyCollectionChanged to
            /// subscribe.
            /// </summary>
            private event NotifyCollectionChangedEventHandler CollectionChanged;

            event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
            {
                add => CollectionChanged += value;
                remove => CollectionChanged -= value;
            }

            #endregion

            #region DisposableBase Overrides

            /// <summary>
            /// Handlers are detached first, so the proxy no longer forwards events from containers
            /// that are being disposed. Only containers that implement IDisposable are disposed.
            /// </summary>
            protected override void OnDispose()
            {
                // Detach from the container event handlers
                Layers.CollectionChanged -= OnCollectionChanged;
                StandaloneTables.CollectionChanged -= OnCollectionChanged;

                // Dispose of the containers
                (Layers as IDisposable)?.TryDispose();
                (StandaloneTables as IDisposable)?.TryDispose();
            }

            #endregion

            #region Private Properties

            /// <summary>
            /// The sequence is rebuilt on every access by concatenating layers, then tables. It
            /// therefore reflects the containers' current contents.
            /// </summary>
            private IAsyncCollection<IMapMember> MapMembers => Layers.OfType<IMapMember>()
                                                                     .Concat(StandaloneTables.OfType<IMapMember>());

            #endregion

            #region Private Event Handlers

            /// <summary>
            /// Both containers share this handler. The arguments are passed through unchanged, but
            /// the sender becomes this proxy, so listeners cannot tell which container raised the
            /// change.
            /// </summary>
            private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
            {
                // Verify there are event listeners
                var eventHandler = CollectionChanged;
                // The handler is copied to a local first. A listener removed between the check and
                // the call then cannot lead to invoking a null delegate.
                if (eventHandler == null)
                    return;

                // Propagate the event
                eventHandler(this, args);
            }

            #endregion

            #region IProxy<Map> Implementation

            Map IProxy<Map>.Origin => _origin;

            #endregion

            #region Private Methods

            /// <summary>
            /// The spatial reference comes from the map's CIM definition.
            /// </summary>
            private Task<ISpatialReference> ObtainSpatialReference() => AgpSpatialReference.Create(_origin.GetDefinition());

            private Task<IEnvelope> ObtainInitialExtent() => AgpEnvelope.Create(_origin.CalculateInitialExtents());

            /// <summary>
            /// QueuedTask.Run receives a task-returning function. Awaiting its result therefore
            /// yields the envelope itself.
            /// </summary>
            private async Task<IEnvelope> ObtainFullExtent()
            {
                // Perform the task within the MCT
                var agpEnvelopeTask = QueuedTask.Run(ObtainFullExtentImpl, TaskCreationOptions.None);
                var agpEnvelope = await agpEnvelopeTask;

                return agpEnvelope;
            }

            private Task<IEnvelope> ObtainFullExtentImpl() => AgpEnvelope.Create(_origin.CalculateFullExtent());

            #endregion
        }
    }
}
