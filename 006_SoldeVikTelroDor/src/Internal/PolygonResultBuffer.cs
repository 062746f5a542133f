/*
 * Sends a query description and a set of geometries to a GeometryBlockSource and reads polygons
 * back one at a time. WriteQuery captures the spatial reference for later reads and pushes export
 * options, a stage and an extent to the source; WriteExtent can replace that extent afterwards.
 * WriteGeometries supplies the shapes and returns the source's boolean answer, and Dispose
 * releases the source once.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolygonResultBuffer : IDisposable
    {
        /// <summary>
        /// Created together with the buffer, with a null argument.
        /// </summary>
        private readonly GeometryBlockSource blockSource = SingletonHolder5184.xwu(null);

        private SpatialReference spatialReference;

        private bool disposed;

        public void WriteQuery(QueryOptions cfg)
        {
            // Kept for ReadPolygon; if WriteQuery is never called, ReadPolygon passes a null
            // reference.
            spatialReference = SingletonHolder2904.xfg(cfg);
            // Four values read from cfg are copied into one options object, which reaches the
            // source before the stage and the extent.
            ExportOptions3 options = SingletonHolder4994.xvi();
            SingletonHolder5014.xvm(options, SingletonHolder5004.xvk(cfg));
            SingletonHolder5034.xvq(options, SingletonHolder5024.xvo(cfg));
            SingletonHolder5054.xvu(options, SingletonHolder5044.xvs(cfg));
            SingletonHolder5074.xvy(options, SingletonHolder5064.xvw(cfg));
            SingletonHolder5084.xwa(blockSource, options);
            Stage stage = SingletonHolder5104.xwe(SingletonHolder5094.xwc(cfg));
            SingletonHolder5114.xwg(blockSource, stage);
            Envelope2 extent = SingletonHolder2004.wyi(SingletonHolder5124.xwi(cfg));
            SingletonHolder5134.xwk(blockSource, extent);
        }

        public void WriteExtent(Envelope cfg)
        {
            SingletonHolder5134.xwk(blockSource, SingletonHolder2004.wyi(cfg));
        }

        public bool WriteGeometries(IEnumerable<Geometry> parts)
        {
            // The projection is lazy, so each geometry is converted to shape data only when the
            // sequence is enumerated.
            SingletonHolder5144.xwm(blockSource, from v in parts
                                                 select GeometryExtensions2.ToShapeData(v));
            return SingletonHolder5154.xwo(blockSource);
        }

        public Polygon ReadPolygon()
        {
            PolylineGeometry polyline = SingletonHolder5164.xwq(blockSource);
            // A null polyline is returned as a null polygon rather than converted.
            if (polyline == null)
            {
                return null;
            }
            return PolygonWriter.Create(SingletonHolder2984.xfw(polyline), spatialReference);
        }

        private void Dispose(bool b)
        {
            if (!disposed)
            {
                if (b)
                {
                    SingletonHolder2994.xfy(blockSource);
                }
                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
