/*
 * Turns ArcGIS map points into KML coordinates by copying X and Y and computing Z from the
 * configurable elevation settings. ConvertPoints sends each point through ConvertPoint and keeps
 * the input order in the resulting CoordinateList. ConvertPoint gets a base elevation from
 * GetElevation and then applies ElevationScale and ElevationOffset to it.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PointKmlConverter
    {
        public double? Altitude { get; set; } = null;
        public double ElevationOffset { get; set; }
        public double ElevationScale { get; set; } = 1;
        public bool Tessellate { get; set; }
        public AltitudeMode AltitudeMode { get; set; }
        public Unit LengthUnit { get; set; }
        public bool Extrude { get; set; }

        public CoordinateList ConvertPoints(IReadOnlyCollection<MapPoint> points)
        {
            List<Coordinate> coordinates = new List<Coordinate>(points.Count);

            foreach (MapPoint point in points)
            {
                Coordinate coordinate = ConvertPoint(point);
                coordinates.Add(coordinate);
            }

            CoordinateList R = new CoordinateList();
            R.Coordinates = coordinates;

            return R;
        }

        public Coordinate ConvertPoint(MapPoint point)
        {
            Coordinate R = new Coordinate();

            R.Y = point.Y;
            R.X = point.X;
            // Scale is applied before offset. For example, elevation 10 with scale 2 and offset 5
            // gives Z = 25.
            R.Z = GetElevation(point) * ElevationScale + ElevationOffset;
            
            return R;
        }
        private double GetElevation(MapPoint point)
        {
            double R = 0;
            double? altitude = Altitude;

            // A fixed Altitude replaces the point's own Z and skips unit conversion, but it is
            // still scaled and offset by the caller.
            if (altitude.HasValue)
                return altitude.Value;

            // A point without Z has elevation 0, so its Z ends up equal to ElevationOffset.
            if (point.HasZ == false)
                return R;

            R = point.Z;

            Unit unit = LengthUnit;

            // With no LengthUnit the raw Z is used unconverted; otherwise Z is multiplied by the
            // unit's conversion factor.
            if (unit == null)
                return R;

            return R * unit.ConversionFactor;
        }
    }
}
