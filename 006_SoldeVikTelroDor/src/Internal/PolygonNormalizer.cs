/*
 * Cleans polygons in several steps. It projects each polygon into the configured spatial
 * reference, simplifies it, and rebuilds each part with AngleRingBuilder. It then reassembles the
 * parts so that the inner rings are oriented as holes. ApplyCoordinates must run before
 * ExtractSolidPolygons, because it sets the target spatial reference and configures the ring
 * builder.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Projeta, simplifica e reconstrói poligonos.
    /// </summary>
    internal sealed class PolygonNormalizer
    {
        /// <summary>
        /// Construtor dos anéis dos poligonos.
        /// </summary>
        private readonly AngleRingBuilder _ringBuilder;

        /// <summary>
        /// Spatial reference para uso da função <see cref="ExtractSolidPolygons(ArcGIS.Core.Geometry.Polygon)"/>.
        /// </summary>
        private SpatialReference _spatialReference;

        public PolygonNormalizer(ProgressNotifier progress)
        {
            _ringBuilder = new AngleRingBuilder(progress);
        }

        /// <summary>
        /// Inicializa a classe com parametros.
        /// </summary>
        public void ApplyCoordinates(CoordinateInput input)
        {
            _spatialReference = input.SpatialReference;
            // X and Y are passed to the ring builder as the width and height of a Size2D.
            Size2D size = new Size2D
            {
                Width = input.X,
                Height = input.Y
            };
            _ringBuilder.SetTolerance(size);
        }

        /// <summary>
        /// Projeta e simplifica o poligono, reconstrói cada parte e orienta os anéis internos como furos.
        /// </summary>
        /// <param name="polygon">Poligono de entrada.</param>
        /// <returns><see cref="ArcGIS.Core.Geometry.Polygon"/></returns>
        public Polygon ExtractSolidPolygons(Polygon polygon)
        {
            // A null or empty polygon is returned as it is. The same check runs again after
            // simplification, which can leave nothing.
            if (polygon == null || polygon.IsEmpty)
            {
                return polygon;
            }

            polygon = (Polygon)GeometryEngine.Instance.Project(polygon, _spatialReference);
            polygon = (Polygon)GeometryEngine.Instance.SimplifyAsFeature(polygon, true);

            if (polygon == null || polygon.IsEmpty)
            {
                return polygon;
            }

            // A single-part polygon skips splitting and merging and is rebuilt directly.
            if (polygon.PartCount == 1)
            {
                return RebuildPolygon(polygon);
            }

            // Empty parts are dropped before rebuilding. Null or pointless results are filtered
            // out below when the parts are merged.
            List<Polygon> parts = polygon.ToPartPolygons(_spatialReference).Where(p => !p.IsEmpty).Select(RebuildPolygon).ToList();

            PolygonBuilderEx pb = new PolygonBuilderEx(_spatialReference);

            foreach (Polygon part in parts.Where(p => p != null && p.PointCount > 0))
            {
                // The first ring of each rebuilt part is added as the outer ring. Any later rings
                // are treated as holes.
                pb.AddPart(part.Parts.First());

                foreach (ReadOnlySegmentCollection ring in part.Parts.Skip(1))
                {
                    Polygon hole = PolygonBuilderEx.CreatePolygon(ring, null);
                    // In ArcGIS a ring with positive area runs clockwise, which is the exterior
                    // orientation, so it is reversed to count as a hole. A ring with negative area
                    // is already oriented as a hole. A ring with zero area is added unchanged.
                    if (hole.Area > 0)
                    {
                        hole = (Polygon)GeometryEngine.Instance.ReverseOrientation(hole);
                    }

                    pb.AddParts(hole.Parts);
                }
            }

            return pb.ToGeometry();
        }

        /// <summary>
        /// Reconstrói o poligono com o construtor de anéis; se não for possível, retorna o original.
        /// </summary>
        private Polygon RebuildPolygon(Polygon polygon)
        {
            PolylineGeometry source = polygon.ToPolygonData();
            PolylineGeometry rebuilt = _ringBuilder.BuildPolygon(source);
            // When the ring builder yields null, the projected and simplified input is kept.
            if (rebuilt == null)
            {
                return polygon;
            }

            // The polygon is built from the rebuilt point sequence in the configured spatial
            // reference.
            return PolygonBuilderEx.CreatePolygon(rebuilt.ToPolygon(), _spatialReference);
        }
    }
}
