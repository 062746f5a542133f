/*
 * Holds the values GeometryStreamSession.GetHeader packs into its header: counts, offset,
 * dimension, closed and Z flags, optional extent.
 */
namespace SoldeVik.TelroDor.Internal
{
    sealed class GeometryOptions
    {
        public long Offset { get; set; }

        public bool IsClosed { get; set; }

        public bool HasZ { get; set; }

        public Envelope3 Shape { get; set; }

        public int PartCount { get; set; }

        public int PointCount { get; set; }

        public int Dimension { get; set; }
    }
}
