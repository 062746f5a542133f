/*
 * Wraps a host envelope as IEnvelope and builds envelopes from two corner coordinates. The async
 * Create factory is the only way to get a wrapper: it awaits the spatial reference proxy and
 * copies every bound and size from the host envelope into private fields. CreateEnvelope unwraps
 * the corners and spatial reference, builds the envelope on the host's queued worker, then wraps
 * it through the same factory.
 */
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.Common;

namespace SoldeVik.TelroDor.Objects.Geometry {

    using AgpEnvelope = Envelope;

    internal static class EnvelopeProxy {

        public static Task<IEnvelope> ObtainProxy(this AgpEnvelope agpEnvelope) => AgpEnvelopeProxy.Create(agpEnvelope);

        private class AgpEnvelopeProxy : ProxyBase<AgpEnvelope>, IEnvelope {
            private ISpatialReference _spatialReference;
            private GeometryType _geometryType;
            private bool _hasZ;
            private bool _hasM;
            /// <summary>
            /// An envelope always has four corners, so the count is fixed rather than read from the
            /// host.
            /// </summary>
            private readonly int _pointCount = 4;
            private double _xMin;
            private double _xMax;
            private double _yMin;
            private double _yMax;
            private double _zMin;
            private double _zMax;
            private double _mMin;
            private double _mMax;
            private double _width;
            private double _height;
            private double _depth;

            /// <summary>
            /// Private, so every instance goes through Create and has its fields filled before it
            /// is handed out.
            /// </summary>
            private AgpEnvelopeProxy(AgpEnvelope envelope) : base(envelope) { }

            public static async Task<IEnvelope> Create(AgpEnvelope agpEnvelope) {
                var proxy = new AgpEnvelopeProxy(agpEnvelope);
                // This is the only await; it runs before any bound is copied, so the returned
                // proxy already carries its spatial reference.
                proxy.SpatialReference = await agpEnvelope.SpatialReference.ObtainProxy();
                proxy.GeometryType = GeometryType.Envelope;
                proxy.HasZ = agpEnvelope.HasZ;
                proxy.HasM = agpEnvelope.HasM;
                proxy.XMin = agpEnvelope.XMin;
                proxy.XMax = agpEnvelope.XMax;
                proxy.YMin = agpEnvelope.YMin;
                proxy.YMax = agpEnvelope.YMax;
                proxy.ZMin = agpEnvelope.ZMin;
                proxy.ZMax = agpEnvelope.ZMax;
                proxy.MMin = agpEnvelope.MMin;
                proxy.MMax = agpEnvelope.MMax;
                // The size values are copied as the host reports them, not recomputed from the
                // copied bounds; for XMin 10 and XMax 30 the copied Width is 20.
                proxy.Width = agpEnvelope.Width;
                proxy.Height = agpEnvelope.Height;
                proxy.Depth = agpEnvelope.Depth;

                return proxy;
            }

            /// <summary>
            /// An envelope is its own extent, so the proxy returns itself.
            /// </summary>
            public IEnvelope Extent => this;

            public ISpatialReference SpatialReference {
                get => _spatialReference;
                private set => _spatialReference = value;
            }

            public GeometryType GeometryType {
                get => _geometryType;
                private set => _geometryType = value;
            }

            public bool HasZ {
                get => _hasZ;
                private set => _hasZ = value;
            }

            public bool HasM {
                get => _hasM;
                private set => _hasM = value;
            }

            public int PointCount => _pointCount;

            /// <summary>
            /// Unlike the copied values, this reads the wrapped host envelope each time it is
            /// called.
            /// </summary>
            public bool IsEmpty => ProxyHelper.GetOrigin<AgpEnvelope>(this).IsEmpty;

            public double XMin {
                get => _xMin;
                private set => _xMin = value;
            }

            public double XMax {
                get => _xMax;
                private set => _xMax = value;
            }

            public double YMin {
                get => _yMin;
                private set => _yMin = value;
            }

            public double YMax {
                get => _yMax;
                private set => _yMax = value;
            }

            public double ZMin {
                get => _zMin;
                private set => _zMin = value;
            }

            public double ZMax {
                get => _zMax;
                private set => _zMax = value;
            }

            public double MMin {
                get => _mMin;
                private set => _mMin = value;
            }

            public double MMax {
                get => _mMax;
                private set => _mMax = value;
            }

            public double Width {
                get => _width;
                private set => _width = value;
            }

            public double Height {
                get => _height;
                private set => _height = value;
            }

            public double Depth {
                get => _depth;
                private set => _depth = value;
            }
        }

        internal static async Task<IEnvelope> CreateEnvelope(ICoordinate minCoordinate, ICoordinate maxCoordinate, ISpatialReference spatialReference) {
            // EnvelopeBuilder is called inside QueuedTask.Run because the host runs geometry
            // construction on its queued worker thread. Both coordinates must wrap host
            // coordinates so that GetOrigin can unwrap them.
            var agpEnvelope = await QueuedTask.Run(
                () => EnvelopeBuilder.CreateEnvelope(minCoordinate.GetOrigin(), maxCoordinate.GetOrigin(), spatialReference.GetOrigin())
            );

            // Wrapping through ObtainProxy gives the caller the same copied snapshot as any other
            // envelope proxy.
            return await agpEnvelope.ObtainProxy();
        }
    }
}
