/*
 * Holds a 2D vector of two public doubles and gives value arithmetic, dot and cross products, and
 * a lexicographic ordering that Compare uses. A vector counts as unset when X is NaN: Invalidate
 * creates that state and IsNumber tests it.
 */
using System;
using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Represents a vector with the base elements of x and y
  /// </summary>
  internal struct Vector2D
  {
    public double X;
    public double Y;

    public double Length()
    {
      // For example (3,4) gives 5 here, and LengthSquared gives 25 without the square root.
      return Math.Sqrt(X * X + Y * Y);
    }

    public double LengthSquared()
    {
      return X * X + Y * Y;
    }

    public bool IsNumber()
    {
      return !double.IsNaN(X);
    }

    public void Invalidate()
    {
      // Only X becomes NaN, since X is all IsNumber checks, and Y keeps its old value.
      X = double.NaN;
    }

    /// <summary>
    /// Orders by X first and uses Y only when the X values are equal, so (1,9) sorts before (2,0);
    /// when either X is NaN, both &lt; and &gt; are false and the result is 0.
    /// </summary>
    public static int Compare(Vector2D a, Vector2D b)
    {
      if (a < b)
        return -1;
      return !(a > b) ? 0 : 1;
    }

    public static bool operator !=(Vector2D lhs, Vector2D rhs)
    {
      return (lhs.X != rhs.X) || (lhs.Y != rhs.Y);
    }

    public static bool operator ==(Vector2D lhs, Vector2D rhs)
    {
      return (lhs.X == rhs.X) && (lhs.Y == rhs.Y);
    }

    public static bool operator <(Vector2D lhs, Vector2D rhs)
    {
      return lhs.X < rhs.X || (lhs.X == rhs.X && lhs.Y < rhs.Y);
    }
    public static bool operator >(Vector2D lhs, Vector2D rhs)
    {
      return lhs.X > rhs.X || (lhs.X == rhs.X && lhs.Y > rhs.Y);
    }
    public static Vector2D operator +(Vector2D lhs, Vector2D rhs)
    {
      Vector2D result = new Vector2D();
      result.X = lhs.X + rhs.X;
      result.Y = lhs.Y + rhs.Y;
      return result;
    }
    public static Vector2D operator -(Vector2D lhs, Vector2D rhs)
    {
      Vector2D result = new Vector2D();
      result.X = lhs.X - rhs.X;
      result.Y = lhs.Y - rhs.Y;
      return result;
    }
    public static Vector2D operator *(Vector2D p, double factor)
    {
      Vector2D result = new Vector2D();
      result.X = p.X * factor;
      result.Y = p.Y * factor;
      return result;
    }
    /// <summary>
    /// Defines a Dot product operation
    /// </summary>
    public static double operator *(Vector2D lhs, Vector2D rhs)
    {
      return (lhs.X * rhs.X + lhs.Y * rhs.Y);
    }
    /// <summary>
    /// Defines a 2d Z component of a cross product of two vectors
    /// </summary>
    public static double operator %(Vector2D lhs, Vector2D rhs)
    {
      // The result is positive when rhs turns counterclockwise from lhs, negative when clockwise,
      // and zero when they are parallel; for example (1,0) % (0,1) gives 1.
      return (lhs.X * rhs.Y - lhs.Y * rhs.X);
    }
  }
}
