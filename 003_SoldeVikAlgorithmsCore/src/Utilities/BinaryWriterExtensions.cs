using System.IO;
using SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.Algorithms.Core.Utilities
{
    internal static class BinaryWriterExtensions
    {
        internal static void Write(this BinaryWriter binaryWriter, long[] values)
        {
            foreach (var value in values)
                binaryWriter.Write(value);
        }

        internal static void Write(this BinaryWriter binaryWriter, Point point)
        {
            binaryWriter.Write(point.X);
            binaryWriter.Write(point.Y);
        }

        /// <summary>
        /// Part count, each part's point count (negative for an anticlockwise ring, a hole), then all points.
        /// </summary>
        internal static void Write(this BinaryWriter binaryWriter, Polygon polygon)
        {
            binaryWriter.Write((long)polygon.PartCount);
            foreach (var part in polygon.Parts)
                binaryWriter.Write(part.GetRingArea() >= 0 ? part.Length + 1L : -(part.Length + 1L));
            foreach (var point in polygon.Points)
                binaryWriter.Write(point);
        }

        /// <summary>
        /// Part count, each part's point count, then all points.
        /// </summary>
        internal static void Write(this BinaryWriter binaryWriter, Polyline polyline)
        {
            binaryWriter.Write((long)polyline.PartCount);
            foreach (var part in polyline.Parts)
                binaryWriter.Write(part.Length + 1L);
            foreach (var point in polyline.Points)
                binaryWriter.Write(point);
        }
    }
}
