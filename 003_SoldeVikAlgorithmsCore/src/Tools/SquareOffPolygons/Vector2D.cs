/*
 * Mutable 2D vector for the square-off solver; CreateNormal overwrites it in place, so one
 * instance can be reused across a loop.
 */
using System;

namespace SoldeVik.Algorithms.Core.Tools.SquareOffPolygons
{
    class Vector2D
    {
        public Vector2D(double x = 0.0, double y = 0.0)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        /// <summary>
        /// Sets this vector to v rotated a quarter turn counterclockwise, so (1, 0) becomes (0, 1).
        /// </summary>
        public void CreateNormal(Vector2D v)
        {
            X = -v.Y;
            Y = v.X;
        }

        public double Norm()
        {
            return Math.Sqrt(X * X + Y * Y);
        }

        public static Vector2D operator *(Vector2D v, double k)
        {
            return new Vector2D(v.X * k, v.Y * k);
        }

        public static Vector2D operator /(Vector2D v, double k)
        {
            return new Vector2D(v.X / k, v.Y / k);
        }

        public static Vector2D operator +(Vector2D v1, Vector2D v2)
        {
            return new Vector2D(v1.X + v2.X, v1.Y + v2.Y);
        }

        public static Vector2D operator -(Vector2D v1, Vector2D v2)
        {
            return new Vector2D(v1.X - v2.X, v1.Y - v2.Y);
        }

        /// <summary>
        /// % is the dot product.
        /// </summary>
        public static double operator %(Vector2D v1, Vector2D v2)
        {
            return v1.X * v2.X + v1.Y * v2.Y;
        }

        /// <summary>
        /// Vector times vector is the scalar cross product x1·y2 − y1·x2, which is positive when v2
        /// turns left of v1: (1, 0) * (0, 1) = 1.
        /// </summary>
        public static double operator *(Vector2D v1, Vector2D v2)
        {
            return v1.X * v2.Y - v1.Y * v2.X;
        }

        /// <summary>
        /// Unsigned angle between the vectors in [0, π], computed from the dot product divided by
        /// both lengths.
        /// </summary>
        public static double GetAngle(Vector2D v1, Vector2D v2)
        {
            return Math.Acos((v1.X * v2.X + v1.Y * v2.Y) / (v1.Norm() * v2.Norm()));
        }
    }
}
