/*
 * A mutable 2D vector with rotation, length, scaling, addition and subtraction. Dot and cross
 * products are exposed as the % and * operators. The arithmetic operators return new instances
 * rather than changing their operands.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Vector2D2
    {
        private double x;
        private double y;

        public Vector2D2(double a = 0D, double b = 0D)
        {
            this.X = a;
            this.Y = b;
        }

        public double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        /// <summary>
        /// Overwrites this vector with a turned 90° counterclockwise; for example, a = (1, 0) gives
        /// (0, 1).
        /// </summary>
        public void Rotate90(Vector2D2 a)
        {
            this.X = -a.Y;
            this.Y = a.X;
        }

        public double Length()
        {
            return Math.Sqrt(this.X * this.X + this.Y * this.Y);
        }

        public static Vector2D2 operator *(Vector2D2 v, double k)
        {
            return new Vector2D2(v.X * k, v.Y * k);
        }

        public static Vector2D2 operator /(Vector2D2 v, double k)
        {
            return new Vector2D2(v.X / k, v.Y / k);
        }

        public static Vector2D2 operator +(Vector2D2 v1, Vector2D2 v2)
        {
            return new Vector2D2(v1.X + v2.X, v1.Y + v2.Y);
        }

        public static Vector2D2 operator -(Vector2D2 v1, Vector2D2 v2)
        {
            return new Vector2D2(v1.X - v2.X, v1.Y - v2.Y);
        }

        /// <summary>
        /// Dot product; for example, (1, 2) % (3, 4) = 3 + 8 = 11.
        /// </summary>
        public static double operator %(Vector2D2 v1, Vector2D2 v2)
        {
            return v1.X * v2.X + v1.Y * v2.Y;
        }

        /// <summary>
        /// The z part of the cross product, which is positive when v2 lies counterclockwise of v1;
        /// for example, (1, 0) * (0, 1) = 1.
        /// </summary>
        public static double operator *(Vector2D2 v1, Vector2D2 v2)
        {
            return v1.X * v2.Y - v1.Y * v2.X;
        }

        /// <summary>
        /// Unsigned angle in radians from 0 to π, taken as the arccos of the dot product over the
        /// length product; for example, (1, 0) and (0, 1) give π/2. A zero-length vector gives NaN.
        /// </summary>
        public static double GetAngle(Vector2D2 a, Vector2D2 b)
        {
            return Math.Acos((a.X * b.X + a.Y * b.Y) / (a.Length() * b.Length()));
        }
    }
}
