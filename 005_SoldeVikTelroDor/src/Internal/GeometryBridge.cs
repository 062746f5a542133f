using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeometryBridge : IDisposable
    {
        private readonly GeometryStreamSerializer serializer;
        private bool disposed;

        public GeometryBridge(ProgressCallbackOptional progress)
        {
            serializer = SingletonHolder1904.fezi(progress);
        }

        /// <summary>
        /// Sets the extent.
        /// </summary>
        /// <param name="extent">The extent.</param>
        public void AddExtent(Envelope extent)
        {
            Envelope3 b = SingletonHolder91.fers(extent);
            SingletonHolder1914.fezk(serializer, b);
        }

        /// <summary>
        /// Adds the geometries.
        /// </summary>
        /// <param name="geometries">The geometries.</param>
        public void AddGeometries(IEnumerable<Geometry> geometries)
        {
            IEnumerable<SoldeVik.Algorithms.Core.Geometry.Geometry> b = geometries.Select(GeometryConversions.ToCoreGeometry2D);
            SingletonHolder1924.fezm(serializer, b);
            SingletonHolder1934.fezo(serializer);
        }

        /// <summary>
        /// Gets the candidates at a location.
        /// </summary>
        /// <param name="x">The X-coordinate.</param>
        /// <param name="y">The Y-coordinate.</param>
        /// <returns>The geometries.</returns>
        public GeometryRecord<MapPoint2>[] Locate(double x, double y)
        {
            MapPoint2 c = SingletonHolder92.feru(x, y);
            return SingletonHolder1944.fezq(serializer, c);
        }

        /// <summary>
        /// Releases resources.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            serializer.Dispose();
            disposed = true;
        }
    }
}
