/*
 * Represents a single point geometry with X, Y and Z coordinates that reports itself as one point
 * and as a one-element point array. ToBytes turns the point into a byte array by writing it
 * through a BinaryWriter over a memory stream.
 */
using System.IO;
using System.Linq;
using SoldeVik.Algorithms.Core.Geometry.Base.Serialization;
using SoldeVik.Algorithms.Core.Utilities;

namespace SoldeVik.Algorithms.Core.Geometry
{
    public sealed class Point : Geometry
    {
        public Point()
        {
        }

        /// <summary>
        /// With this constructor Z keeps its default of 0.
        /// </summary>
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public override GeometryType GeometryType
        {
            get { return GeometryType.Point; }
        }

        public override int PointCount
        {
            get { return 1; }
        }

        /// <summary>
        /// A new one-element array is allocated on each read, but its element is this instance, so
        /// changing that element changes the point.
        /// </summary>
        public override Point[] Points
        {
            get { return new[] {this}; }
        }

        internal byte[] ToBytes()
        {
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    // This resolves to a Write overload that takes a Point, and that overload
                    // decides the byte layout.
                    bw.Write(this);

                    return ms.ToArray();
                }
            }
        }
    }
}
