/*
 * Collects geometries with numeric weights and reduces them to one weighted mean point. Each added
 * geometry is first reduced to a single representative point, chosen by CentroidLocation, and
 * those points are averaged in X and Y using their weights. The result takes the configured HasZ,
 * HasM and spatial reference, but only X and Y are computed. AddWeightedPoint fills the weight
 * list and the base collection together, and Clear empties both.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class WeightedCentroidCalculator : GeometryCollectionBase<Geometry>
    {
        /// <summary>
        /// Pairs are kept in the order they were added. ApplyFilter reads these pairs and ignores
        /// its inputs argument.
        /// </summary>
        private readonly List<Tuple<Geometry, double>> _geomsAndWeights = new();

        public bool HasZ { get; set; }

        public bool HasM { get; set; }

        public SpatialReference SpatialReference { get; set; }

        public CentroidLocation CentroidLocation { get; set; }

        protected override GeometryType GeometryType => GeometryType.Multipoint;

        public override void Clear() { base.Clear(); _geomsAndWeights.Clear(); }

        public void AddWeightedPoint(Geometry geom, double w)
        {
            ThrowInvalidGeometryIfNullOrEmpty(geom);
            // Both lists grow together so the weights stay in step with the base collection.
            _geomsAndWeights.Add(Tuple.Create(geom, w));
            geometries.Add(geom);
        }

        private static void ThrowInvalidGeometryIfNullOrEmpty(Geometry geometry)
        {
            if (geometry == null || geometry.IsEmpty)
                throw new ArgumentException("The geometry is null or empty.", nameof(geometry));
        }

        /// <summary>
        /// For example, weights 1 and 3 with representative X values 0 and 4 give X = (1·0 + 3·4) /
        /// 4 = 3.
        /// </summary>
        protected override IEnumerable<Geometry> ApplyFilter(IEnumerable<Geometry> inputs)
        {
            double sumOfWeights = 0, weightedSumX = 0, weightedSumY = 0;

            foreach (var (geom, w) in _geomsAndWeights)
            {
                var centroid = GetCentroidOfGeometry(geom);
                if (centroid == null)
                    continue;

                sumOfWeights += w;
                weightedSumX += w * centroid.X;
                weightedSumY += w * centroid.Y;
            }

            // If the weights total zero, for example because nothing was added or because weights
            // 2 and -2 cancel, nothing is yielded and no division happens.
            if (sumOfWeights == 0) yield break;

            var x = weightedSumX / sumOfWeights;
            var y = weightedSumY / sumOfWeights;

            var builder = new MapPointBuilderEx(x, y, (SpatialReference)null) { HasZ = HasZ, HasM = HasM, SpatialReference = SpatialReference };

            yield return builder.ToGeometry();
        }

        private MapPoint GetCentroidOfGeometry(Geometry geom)
        {
            if (geom.IsEmpty) return null;

            switch (CentroidLocation)
            {
                case CentroidLocation.CENTER:
                    if (geom is not Polyline p0)
                        return GeometryEngine.Instance.Centroid(geom);

                    // The ratio 0.5 places the point halfway along the polyline's length, with no
                    // extension past its ends.
                    return GeometryEngine.Instance.MovePointAlongLine(p0, 0.5, true, 0, SegmentExtensionType.NoExtension);

                case CentroidLocation.NEAREST_TO_CENTER:
                    if (geom is not Multipoint mp)
                        break;

                    return GeometryEngine.Instance.NearestPoint(mp, GeometryEngine.Instance.Centroid(mp)).Point;

                case CentroidLocation.START:
                    if (geom is not Polyline p1)
                        break;

                    return p1.Points[0];

                case CentroidLocation.END:
                    if (geom is Polyline p2)
                        return p2.Points[p2.PointCount - 1];
                    break;

                case CentroidLocation.LABEL:
                    if (geom is Polygon)
                        return GeometryEngine.Instance.LabelPoint(geom);
                    break;
            }

            // Any unhandled pairing of location and geometry type ends here, for example START
            // with a polygon.
            throw new NotSupportedException();
        }
    }
}
