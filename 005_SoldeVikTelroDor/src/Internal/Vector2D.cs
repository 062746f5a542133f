/*
 * A two-component double vector with sums, differences, scaling, dot and cross products, and an
 * ordering by X and then Y. Validity is marked through X alone: Invalidate sets X to NaN and
 * IsValid checks only X, leaving Y untouched.
 */
using System;

namespace SoldeVik.TelroDor.Internal;

internal struct Vector2D
{
    public double X;

    public double Y;

    public double Length()
    {
        return Math.Sqrt(X * X + Y * Y);
    }

    /// <summary>
    /// Skips the square root when only magnitudes are compared; (3,4) gives 25, while Length gives
    /// 5.
    /// </summary>
    public double LengthSquared()
    {
        return X * X + Y * Y;
    }

    public bool IsValid()
    {
        return !double.IsNaN(X);
    }

    public void Invalidate()
    {
        X = double.NaN;
    }

    /// <summary>
    /// X decides first and Y breaks ties: (1,5) against (2,0) returns -1. With NaN coordinates both
    /// comparisons are false, so the result is 0.
    /// </summary>
    public static int Compare(Vector2D a, Vector2D b)
    {
        if (a < b) return -1;
        if (a > b) return 1;
        return 0;
    }

    /// <summary>
    /// An exact floating-point match; an invalidated vector never equals any vector, itself
    /// included, because NaN != NaN.
    /// </summary>
    public static bool operator ==(Vector2D lhs, Vector2D rhs)
    {
        return lhs.X == rhs.X && lhs.Y == rhs.Y;
    }

    public static bool operator !=(Vector2D lhs, Vector2D rhs)
    {
        return !(lhs == rhs);
    }

    public static bool operator <(Vector2D lhs, Vector2D rhs)
    {
        if (lhs.X != rhs.X) return lhs.X < rhs.X;
        return lhs.Y < rhs.Y;
    }

    public static bool operator >(Vector2D lhs, Vector2D rhs)
    {
        if (lhs.X != rhs.X) return lhs.X > rhs.X;
        return lhs.Y > rhs.Y;
    }

    public static Vector2D operator +(Vector2D lhs, Vector2D rhs)
    {
        Vector2D result = default(Vector2D);
        result.X = lhs.X + rhs.X;
        result.Y = lhs.Y + rhs.Y;
        return result;
    }

    public static Vector2D operator -(Vector2D lhs, Vector2D rhs)
    {
        Vector2D result = default(Vector2D);
        result.X = lhs.X - rhs.X;
        result.Y = lhs.Y - rhs.Y;
        return result;
    }

    public static Vector2D operator *(Vector2D p, double factor)
    {
        Vector2D result = default(Vector2D);
        result.X = p.X * factor;
        result.Y = p.Y * factor;
        return result;
    }

    /// <summary>
    /// Dot product: (1,2)*(3,4) = 3 + 8 = 11.
    /// </summary>
    public static double operator *(Vector2D lhs, Vector2D rhs)
    {
        return lhs.X * rhs.X + lhs.Y * rhs.Y;
    }

    /// <summary>
    /// The z component of the 2D cross product, positive when rhs turns counter-clockwise from lhs:
    /// (1,0)%(0,1) = 1.
    /// </summary>
    public static double operator %(Vector2D lhs, Vector2D rhs)
    {
        return lhs.X * rhs.Y - lhs.Y * rhs.X;
    }
}
