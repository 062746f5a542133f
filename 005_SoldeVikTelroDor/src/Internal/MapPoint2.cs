/*
 * Represents one point with mutable X, Y and Z doubles that default to zero, seen by the Geometry
 * contract as a one-point geometry. ToBytes turns it into a byte array through the WritePart
 * extension on BinaryWriter.
 */
using System.Linq;
using SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class MapPoint2 : Geometry
    {
        private double x;

        private double y;

        private double z;

        public MapPoint2()
        {
        }

        /// <summary>
        /// Z keeps its default of 0, which matters where Z is compared, as in Polyline2.SetPoints.
        /// </summary>
        public MapPoint2(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public MapPoint2(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        #region Properties
        public double X
        {
            get { return this.x; }
            set { this.x = value; }
        }

        public double Y
        {
            get { return this.y; }
            set { this.y = value; }
        }

        public double Z
        {
            get { return this.z; }
            set { this.z = value; }
        }
        
        public override GeometryKind GeometryType
        {
            get { return GeometryKind.Point; }
        }

        public override int PointCount
        {
            get { return 1; }
        }

        public override MapPoint2[] Points
        {
            // The array holds this instance itself, so writing to its element changes the point.
            get { return new[] { this }; }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Serialize this point as binary, returning the result as a buffer.
        /// </summary>
        internal byte[] ToBytes()
        {
            using (var stream = new System.IO.MemoryStream())
            using (var binaryWriter = new System.IO.BinaryWriter(stream))
            {
                binaryWriter.WritePart(this);

                // The array is copied out inside the using blocks, before the writer and stream
                // are disposed.
                return stream.ToArray();
            }
        }
        #endregion
    }
}
