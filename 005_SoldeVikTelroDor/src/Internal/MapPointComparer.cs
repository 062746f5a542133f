/*
 * Decides whether two ArcGIS MapPoints coincide within per-axis tolerances, for use in hashed
 * collections or in direct checks. Equals always tests X and Y, and tests Z and M only when the
 * flags fixed at construction ask for them. The EqualsWith methods ignore those flags and test the
 * named axes directly. An axis matches when the absolute difference is strictly below its
 * tolerance, or when both values are NaN.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// This equality is not transitive: with a tolerance of 1, X values 0 and 0.8 match, and 0.8
    /// and 1.6 match, but 0 and 1.6 do not.
    /// </summary>
    internal sealed class MapPointComparer : IEqualityComparer<MapPoint>
    {
        private readonly bool _compareM;
        private readonly bool _compareZ;

        private readonly double _xyTolerance;
        private readonly double _mTolerance;
        private readonly double _zTolerance;

        /// <summary>
        /// Compares X and Y only, so the zero Z and M tolerances are never consulted.
        /// </summary>
        public MapPointComparer(double xyTolerance) : this(false, false, xyTolerance, 0d, 0d) { }

        public MapPointComparer(double xyTolerance, double zTolerance) : this(true, false, xyTolerance, zTolerance, 0d) { }

        public MapPointComparer(double xyTolerance, double zTolerance, double mTolerance) : this(true, true, xyTolerance, zTolerance, mTolerance) { }

        // Take the spatial reference's tolerances.

        public MapPointComparer(bool compareZ, bool compareM, SpatialReference spatialReference)
            : this(compareZ, compareM, spatialReference.XYTolerance, spatialReference.ZTolerance, spatialReference.MTolerance) { }

        public MapPointComparer(bool compareZ, bool compareM, double xyTolerance, double zTolerance, double mTolerance)
        {
            _compareZ = compareZ;
            _compareM = compareM;
            _xyTolerance = xyTolerance;
            _zTolerance = zTolerance;
            _mTolerance = mTolerance;
        }

        public bool HasZ => _compareZ;
        public bool HasM => _compareM;

        public double XYTolerance => _xyTolerance;
        public double ZTolerance => _zTolerance;
        public double MTolerance => _mTolerance;

        public bool Equals(MapPoint x, MapPoint y)
        {
            // Two nulls are equal, and a null never equals a point.
            if (x is null || y is null)
                return ReferenceEquals(x, y);

            bool equal = true;

            equal &= equalsXY(x, y);

            if (_compareZ)
                equal &= equalsZ(x, y);

            if (_compareM)
                equal &= equalsM(x, y);

            return equal;
        }

        public int GetHashCode(MapPoint point)
        {
            // Points within the tolerances are equal however their coordinates differ, so the hash takes
            // only what Equals compares exactly: whether the points have Z and M.
            int hash = 17;

            if (_compareZ)
                hash = hash * 23 + point.HasZ.GetHashCode();

            if (_compareM)
                hash = hash * 23 + point.HasM.GetHashCode();

            return hash;
        }

        public bool EqualsWithinXY(MapPoint x, MapPoint y) => x is null || y is null ? ReferenceEquals(x, y) : equalsXY(x, y);

        private bool equalsZ(MapPoint x, MapPoint y)
        {
            bool hasZx = x.HasZ;
            bool hasZy = y.HasZ;

            if (hasZx != hasZy)
                return false;

            // Reached only when both points agree on HasZ, so points that both lack Z match on
            // this axis.
            if (!x.HasZ)
                return true;

            if (double.IsNaN(x.Z) && double.IsNaN(y.Z))
                return true;

            // The test is strict: with a tolerance of 0.01, Z values 5.000 and 5.009 match but
            // 5.000 and 5.010 do not, and a zero tolerance never matches.
            return Math.Abs(x.Z - y.Z) < _zTolerance;
        }

        public bool EqualsWithZ(MapPoint x, MapPoint y) => x is null || y is null ? ReferenceEquals(x, y) : equalsXY(x, y) && equalsZ(x, y);

        private bool equalsM(MapPoint x, MapPoint y)
        {
            bool hasMx = x.HasM;
            bool hasMy = y.HasM;

            if (hasMx != hasMy)
                return false;

            if (!x.HasM)
                return true;

            if (double.IsNaN(x.M) && double.IsNaN(y.M))
                return true;

            return Math.Abs(x.M - y.M) < _mTolerance;
        }

        public bool EqualsWithM(MapPoint x, MapPoint y) => x is null || y is null ? ReferenceEquals(x, y) : equalsXY(x, y) && equalsM(x, y);

        private bool equalsXY(MapPoint x, MapPoint y)
        {
            // This shortcut needs all four values to be NaN. If only some are NaN, the subtraction
            // below yields NaN, the comparison is false, and the points differ.
            if (double.IsNaN(x.X) && double.IsNaN(y.X) && double.IsNaN(x.Y) && double.IsNaN(y.Y))
                return true;

            return Math.Abs(x.X - y.X) < _xyTolerance && Math.Abs(x.Y - y.Y) < _xyTolerance;
        }
    }
}
