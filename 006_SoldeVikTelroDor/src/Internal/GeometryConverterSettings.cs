/*
 * Holds the altitude settings shared by every conversion and turns ArcGIS map points into KML
 * coordinates, copying X to longitude and Y to latitude. GetZ picks the base altitude: a fixed
 * value if set, else the point's Z converted to meters, else 0. CreateVertex then multiplies it by
 * ZFactor and adds ZScale, and CreateVertices applies this to each point in order.
 */
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Represents the geometry converter settings.</summary>
    internal sealed class GeometryConverterSettings
    {
        /// <summary>Multiplier of the altitude.</summary>
        private double zFactor = 1.0;

        /// <summary>Gets or sets the fixed altitude that replaces the Z coordinate.</summary>
        /// <value>The fixed altitude that replaces the Z coordinate.</value>
        public double? ZOffset { get; set; }

        /// <summary>Gets or sets the value added to the altitude.</summary>
        /// <value>The value added to the altitude.</value>
        public double ZScale { get; set; }

        /// <summary>Gets or sets the multiplier of the altitude.</summary>
        /// <value>The multiplier of the altitude.</value>
        public double ZFactor
        {
            get
            {
                return this.zFactor;
            }

            set
            {
                // ZFactor starts at 1 and ZScale at 0, so an unconfigured instance leaves
                // altitudes unchanged.
                this.zFactor = value;
            }
        }

        /// <summary>Gets or sets the unit of Z coordinates.</summary>
        /// <value>The unit of Z coordinates.</value>
        public Unit DistanceUnit { get; set; }

        /// <summary>Convert MapPoints to KML coordinates.</summary>
        /// <param name="points">A map point collection to convert.</param>
        /// <returns>KML coordinates.</returns>
        public CoordinateCollection CreateVertices(IReadOnlyCollection<MapPoint> points)
        {
            // The output keeps the input's point order and count; no points are skipped or merged.
            List<Coordinate> coordinatesKml = new List<Coordinate>(points.Count);
            foreach (MapPoint point in points)
            {
                Coordinate pointKml = this.CreateVertex(point);
                coordinatesKml.Add(pointKml);
            }

            CoordinateCollection multiPointKml = new CoordinateCollection();
            multiPointKml.Coordinates = coordinatesKml;
            return multiPointKml;
        }

        /// <summary>Convert MapPoint to KML Coordinate.</summary>
        /// <param name="point">A map point to convert.</param>
        /// <returns>KML coordinate.</returns>
        public Coordinate CreateVertex(MapPoint point)
        {
            Coordinate coordinateKml = new Coordinate()
            {
                X = point.X,
                Y = point.Y,
                Z = this.GetZ(point) * this.ZFactor + this.ZScale,
            };

            return coordinateKml;
        }

        /// <summary>Gets the altitude of a point before scaling.</summary>
        /// <param name="point">A map point.</param>
        /// <returns>The fixed altitude if set, otherwise the Z coordinate in meters, or 0 without Z.</returns>
        private double GetZ(MapPoint point)
        {
            double? zOffset = this.ZOffset;
            if (zOffset.HasValue)
            {
                // A fixed altitude wins over everything, even for points without Z, and is used as
                // given with no unit conversion.
                return zOffset.Value;
            }

            if (!point.HasZ)
            {
                // Points without Z get 0, so their final altitude equals ZScale.
                return 0;
            }

            double value = point.Z;
            Unit unit = this.DistanceUnit;
            if (unit == null)
            {
                // Without a unit the raw Z is used as if it were already in meters.
                return value;
            }

            return KmlGeometryConverter.ConvertDistance(unit, value);
        }
    }
}
