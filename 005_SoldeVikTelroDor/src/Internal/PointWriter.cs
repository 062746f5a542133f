/*
 * Configures a point export from a spatial filter and then streams its result as map points. Write
 * must run first: it creates the exporter, builds alignment options from the filter's region and
 * other filter values, and keeps the filter's spatial reference, which GetResult puts on every
 * point it yields.
 */
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PointWriter
    {
        private IGeometryExporter exporter;
        /// <summary>
        /// Taken from the filter in Write so that every result point carries the filter's spatial
        /// reference.
        /// </summary>
        private SpatialReference spatialReference;

        /// <summary>
        /// Sets up the export from the filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public void Write(SpatialFilter filter)
        {
            Envelope region = SingletonHolder2104.ffaw(filter);
            spatialReference = SingletonHolder1724.fexy(filter);
            GeneratorFactory factory = SingletonHolder2124.ffba(SingletonHolder2114.ffay(filter));
            exporter = SingletonHolder2144.ffbe(factory, SingletonHolder2134.ffbc(filter));
            IGeometryExporter current = exporter;
            AlignmentOptions options = SingletonHolder2154.ffbg();
            SingletonHolder2164.ffbi(options, SingletonHolder91.fers(region));
            SingletonHolder2184.ffbm(options, SingletonHolder2174.ffbk(filter));
            SingletonHolder2204.ffbq(options, SingletonHolder2194.ffbo(filter));
            SingletonHolder2214.ffbs(options, InstanceHolder39111.duai(spatialReference));
            // The options are attached to the exporter only after all of their settings are filled
            // in.
            SingletonHolder2224.ffbu(current, options);
        }

        /// <summary>
        /// Executes and gets the result.
        /// </summary>
        /// <param name="progress">The progress callback.</param>
        /// <returns>The result points.</returns>
        public IEnumerable<MapPoint> GetResult(ProgressCallbackOptional progress)
        {
            // As an iterator, this does not run the exporter until the caller enumerates the
            // result; the progress callback is passed through to it.
            foreach (MapPoint2 point in SingletonHolder2254.ffca(exporter, progress))
            {
                yield return MapPointBuilderEx.CreateMapPoint(Point2DX.ejyk(point), Point2DY.ejym(point), spatialReference);
            }
        }
    }
}
