/*
 * Defines a two-dimensional point that counts as equal to any point within a shared tolerance,
 * plus keys and comparers that sort or group points in hashed and ordered collections. PointKey2
 * pairs a point with a long id and an int index. ExactKeyComparer matches keys by id and index.
 * ToleranceKeyComparer and KeyOrderComparer ignore the id and index and delegate to the point
 * comparers, which test closeness or order by X and then Y. CoordinateKey is a separate id and
 * precision pair with value equality.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal struct PolygonPoint
    {
        private readonly double x;

        private readonly double y;

        public double X => x;

        public double Y => y;

        public PolygonPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public override int GetHashCode()
        {
            // Points within the tolerance are equal however their coordinates differ, and Equals compares nothing
            // exactly, so every point hashes alike (the tolerance comparers below take this hash too).
            return 0;
        }

        /// <summary>
        /// Both axes must differ by strictly less than the static Tolerance, so with 1E-06 the
        /// points (0, 0) and (0.0000005, 0) are near, but a gap of exactly 1E-06 is not. NaN fails
        /// every comparison, so a point is near another NaN point only when all four coordinates
        /// are NaN.
        /// </summary>
        public bool IsNear(PolygonPoint other)
        {
            if (double.IsNaN(X) && double.IsNaN(Y) && double.IsNaN(other.X) && double.IsNaN(other.Y))
            {
                return true;
            }

            return Math.Abs(X - other.X) < Tolerance && Math.Abs(Y - other.Y) < Tolerance;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is PolygonPoint other))
            {
                return false;
            }

            return IsNear(other);
        }

        public override string ToString()
        {
            return $"{StringResourceDecoder.Decrypt("", 58568)}{X}{StringResourceDecoder.Decrypt("", 58778)}{Y}{StringResourceDecoder.Decrypt("", 63196)}";
        }

        /// <summary>
        /// IsNear reads this static field on each call, so changing it alters equality for every
        /// PolygonPoint, including keys already stored in collections.
        /// </summary>
        public static double Tolerance = 1E-06;
    }

    internal struct PointKey2
    {
        public readonly long Id;

        public readonly int Index;

        public double X => Point.X;

        public double Y => Point.Y;

        public PolygonPoint Point;

        public PointKey2(long id, PolygonPoint point)
            : this(id, 0, point)
        {
        }

        public PointKey2(long id, int index, PolygonPoint point)
        {
            Id = id;
            Index = index;
            Point = point;
        }

        /// <summary>
        /// Multiplication binds before XOR: id 5 with index 2 gives 5 ^ 794 = 799, and a key built
        /// without an index hashes like its id alone.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode() ^ 397 * Index;
        }

        public override string ToString()
        {
            return $"{StringResourceDecoder.Decrypt("", 62353)}{Id}{StringResourceDecoder.Decrypt("", 57574)}{X}{StringResourceDecoder.Decrypt("", 57850)}{Y}{StringResourceDecoder.Decrypt("", 62595)}";
        }
    }

    internal sealed class CoordinateKey
    {
        private long ordinal;

        private int precision;

        public long Ordinal
        {
            get { return ordinal; }
            private set { ordinal = value; }
        }

        public int Precision
        {
            get { return precision; }
            private set { precision = value; }
        }
        public CoordinateKey(long ordinal)
            : this(ordinal, 0)
        {
        }

        public CoordinateKey(long ordinal, int precision)
        {
            Ordinal = ordinal;
            Precision = precision;
        }

        public override int GetHashCode()
        {
            return Ordinal.GetHashCode() ^ 397 * Precision;
        }

        public bool IsSameAs(CoordinateKey other)
        {
            return other.Ordinal == Ordinal && other.Precision == Precision;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            CoordinateKey other = obj as CoordinateKey;
            return other != null && IsSameAs(other);
        }

        /// <summary>
        /// The invariant culture is used only when Precision is zero; the other branch formats both
        /// numbers with the current culture.
        /// </summary>
        public override string ToString()
        {
            if (Precision != 0)
            {
                return Ordinal.ToString() + StringResourceDecoder.Decrypt("", 59569) + Precision.ToString() + StringResourceDecoder.Decrypt("", 61634);
            }

            return Ordinal.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The point hash is constant, so a hashed set with this comparer compares each lookup against
    /// every stored key using this instance's tolerance rather than the static one. Id and Index
    /// play no part, so keys with different ids but close points collide.
    /// </summary>
    internal sealed class ToleranceKeyComparer : IEqualityComparer<PointKey2>
    {
        private readonly PointToleranceComparer pointComparer;

        public ToleranceKeyComparer(double tolerance)
        {
            pointComparer = new PointToleranceComparer(tolerance);
        }

        public bool Equals(PointKey2 a, PointKey2 b)
        {
            return pointComparer.Equals(a.Point, b.Point);
        }

        public int GetHashCode(PointKey2 key)
        {
            return key.Point.GetHashCode();
        }
    }

    /// <summary>
    /// Keys that share an id but differ in index fall into the same hash bucket, and Equals then
    /// separates them by index.
    /// </summary>
    internal sealed class ExactKeyComparer : IEqualityComparer<PointKey2>
    {
        public bool Equals(PointKey2 a, PointKey2 b)
        {
            return a.Id == b.Id && a.Index == b.Index;
        }

        public int GetHashCode(PointKey2 key)
        {
            return key.Id.GetHashCode();
        }
    }

    internal sealed class KeyOrderComparer : IComparer<PointKey2>
    {
        private readonly PointOrderComparer pointComparer = new PointOrderComparer();

        public int Compare(PointKey2 a, PointKey2 b)
        {
            return pointComparer.Compare(a.Point, b.Point);
        }
    }

    /// <summary>
    /// Works like IsNear, but with the tolerance passed to the constructor, so several tolerances
    /// can be used side by side.
    /// </summary>
    internal sealed class PointToleranceComparer : IEqualityComparer<PolygonPoint>
    {
        private readonly double tolerance;

        public PointToleranceComparer(double tolerance)
        {
            this.tolerance = tolerance;
        }

        public int GetHashCode(PolygonPoint point)
        {
            return point.GetHashCode();
        }

        public bool Equals(PolygonPoint a, PolygonPoint b)
        {
            if (double.IsNaN(a.X) && double.IsNaN(a.Y) && double.IsNaN(b.X) && double.IsNaN(b.Y))
            {
                return true;
            }

            return Math.Abs(a.X - b.X) < tolerance && Math.Abs(a.Y - b.Y) < tolerance;
        }
    }

    /// <summary>
    /// Orders by X first and uses Y only to break ties, so (1, 9) sorts before (2, 0).
    /// double.CompareTo places NaN below every number and equal to NaN, which puts NaN points
    /// first. No tolerance applies here, so points that are equal under IsNear can still compare as
    /// unequal.
    /// </summary>
    internal sealed class PointOrderComparer : IComparer<PolygonPoint>
    {
        public int Compare(PolygonPoint a, PolygonPoint b)
        {
            double value = a.X;
            int result = value.CompareTo(b.X);
            if (result != 0)
            {
                return result;
            }

            value = a.Y;
            return value.CompareTo(b.Y);
        }
    }
}
