/*
 * Projects, simplifies and aligns polygons with an aligner created from a progress callback.
 * Configure must be called before CreateGeometry, because it sets the spatial reference used for
 * projecting and rebuilding and gives the aligner a point built from the origin. A multipart
 * polygon is split, each part is aligned separately, and the results are put back together as one
 * polygon.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolygonFactory
    {
        private readonly PolygonAligner2 aligner;
        private SpatialReference spatialReference;

        public PolygonFactory(ProgressCallbackOptional progress)
        {
            aligner = SingletonHolder1954.fezs(progress);
        }

        /// <summary>
        /// Applies the origin settings.
        /// </summary>
        /// <param name="origin">The origin.</param>
        public void Configure(Origin origin)
        {
            spatialReference = SingletonHolder1724.fexy(origin);
            Point2D2 point = SingletonHolder1964.fezu();
            SingletonHolder1984.fezy(point, SingletonHolder1974.fezw(origin));
            SingletonHolder2004.ffac(point, SingletonHolder1994.ffaa(origin));
            SingletonHolder2014.ffae(aligner, point);
        }

        /// <summary>
        /// Creates the cleaned and aligned polygon geometry.
        /// </summary>
        /// <param name="polygon">The polygon.</param>
        /// <returns>The polygon.</returns>
        public Polygon CreateGeometry(Polygon polygon)
        {
            // Null or empty input is returned unchanged, without being projected.
            if (polygon == null || polygon.IsEmpty)
            {
                return polygon;
            }

            polygon = (Polygon)GeometryEngine.Instance.Project(polygon, spatialReference);
            polygon = (Polygon)GeometryEngine.Instance.SimplifyAsFeature(polygon, true);
            // Simplification can reduce a degenerate polygon to empty, so the check is repeated.
            if (polygon == null || polygon.IsEmpty)
            {
                return polygon;
            }

            if (polygon.PartCount == 1)
            {
                return AlignPart(polygon);
            }

            List<Polygon> parts = SingletonHolder2044.ffak(polygon, spatialReference)
                .Where(p => !p.IsEmpty)
                .Select(AlignPart)
                .ToList();
            PolygonBuilderEx builder = new PolygonBuilderEx(spatialReference);
            // Null results and results with no points are left out of the rebuilt polygon.
            foreach (Polygon part in parts.Where(t => t != null && t.PointCount > 0))
            {
                builder.AddPart(part.Parts.First());
                foreach (ReadOnlySegmentCollection ring in part.Parts.Skip(1))
                {
                    Polygon hole = PolygonBuilderEx.CreatePolygon(ring, null);
                    // ArcGIS treats clockwise rings with positive area as exterior rings, so a
                    // later ring with positive area is reversed to make it a hole of the preceding
                    // outer ring.
                    if (hole.Area > 0d)
                    {
                        hole = (Polygon)GeometryEngine.Instance.ReverseOrientation(hole);
                    }
                    builder.AddParts(hole.Parts);
                }
            }
            return builder.ToGeometry();
        }

        private Polygon AlignPart(Polygon polygon)
        {
            Polyline2 source = SingletonHolder90.ferq(polygon);
            Polyline2 aligned = SingletonHolder2054.ffam(aligner, source);
            // When the aligner returns null, the projected and simplified part is kept as it is.
            if (aligned == null)
            {
                return polygon;
            }
            return SingletonHolder1814.feyq(SingletonHolder1804.feyo(aligned), spatialReference);
        }
    }
}
