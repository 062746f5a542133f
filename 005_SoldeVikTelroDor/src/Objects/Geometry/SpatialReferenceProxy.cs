/*
 * Wraps a platform spatial reference in a read-only ISpatialReference whose values are copied once
 * when it is wrapped, and lets GetOrigin return the platform object. New references are built from
 * a WKID or WKT inside QueuedTask and wrapped after the await, while ObtainProxy and
 * ObtainProxyAsync wrap one that already exists.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Objects.Geometry
{
    #region ISpatialReference proxy

    internal static class SpatialReferenceProxy
    {
        private class AgpSpatialReferenceProxy : ProxyBase<ArcGIS.Core.Geometry.SpatialReference>, ISpatialReference
        {
            public static ISpatialReference Create(ArcGIS.Core.Geometry.SpatialReference agpSpatialReference)
            {
                // Every property is read here, once; the setters are private and nothing else
                // assigns them, so later reads return these copies. A null argument throws
                // NullReferenceException on the first read.
                var proxy = new AgpSpatialReferenceProxy(agpSpatialReference)
                {
                    Wkt = agpSpatialReference.Wkt,
                    WkId = agpSpatialReference.Wkid,
                    LatestWkId = agpSpatialReference.LatestWkid,
                    Name = agpSpatialReference.Name,
                    IsUnknown = agpSpatialReference.IsUnknown,
                    IsGeographic = agpSpatialReference.IsGeographic,
                    IsProjected = agpSpatialReference.IsProjected,
                    XYTolerance = agpSpatialReference.XYTolerance
                };
                return proxy;
            }

            #region Constructors

            /// <summary>
            /// Private, so Create is the only way to build one; the platform object goes to the
            /// ProxyBase constructor.
            /// </summary>
            private AgpSpatialReferenceProxy(ArcGIS.Core.Geometry.SpatialReference spatialReference) : base(spatialReference) { }

            #endregion Constructors

            #region ISpatialReference Members

            public string Wkt { get; private set; }

            public int WkId { get; private set; }

            public int LatestWkId { get; private set; }

            public string Name { get; private set; }

            public bool IsUnknown { get; private set; }

            public bool IsGeographic { get; private set; }

            public bool IsProjected { get; private set; }

            public double XYTolerance { get; private set; }
            #endregion ISpatialReference Members
        }

        /// <summary>
        /// Runs the wrap on a thread-pool task through Task.Run, not on QueuedTask.
        /// </summary>
        public static Task<ISpatialReference> ObtainProxyAsync(this ArcGIS.Core.Geometry.SpatialReference agpSpatialReference) => Task.Run(() => agpSpatialReference.ObtainProxy());

        public static ISpatialReference ObtainProxy(this ArcGIS.Core.Geometry.SpatialReference agpSpatialReference) => AgpSpatialReferenceProxy.Create(agpSpatialReference);

        /// <summary>
        /// The explicit cast throws InvalidCastException when the given object does not implement
        /// IProxy.
        /// </summary>
        public static ArcGIS.Core.Geometry.SpatialReference GetOrigin(this ISpatialReference spatialReference) => ProxyHelper.GetOrigin<ArcGIS.Core.Geometry.SpatialReference>((IProxy)spatialReference);

        /// <summary>
        /// Create an ISpatialReference.
        /// </summary>
        /// <returns>ISpatialReference.</returns>
        public static async Task<ISpatialReference> Create(int wkId)
        {
            // Only the platform build runs inside QueuedTask.Run; the wrap reads the result after
            // the await resumes.
            var agpSpatialReference = await QueuedTask.Run(() => ArcGIS.Core.Geometry.SpatialReferenceBuilder.CreateSpatialReference(wkId));

            return agpSpatialReference.ObtainProxy();
        }

        /// <summary>
        /// Create an ISpatialReference.
        /// </summary>
        public static async Task<ISpatialReference> Create(string wkt)
        {
            // Same two steps as the WKID overload, built from well-known text.
            var agpSpatialReference = await QueuedTask.Run(() => ArcGIS.Core.Geometry.SpatialReferenceBuilder.CreateSpatialReference(wkt));

            return agpSpatialReference.ObtainProxy();
        }
    }

    #endregion ISpatialReference proxy
}
