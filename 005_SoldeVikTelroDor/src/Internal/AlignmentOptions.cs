/*
 * A plain mutable bag of alignment settings: a source envelope, a geometry, a tolerance, an
 * iteration cap and a scale, with no validation and no defaults beyond the field defaults.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AlignmentOptions
    {
        private Envelope3 source;
        public Envelope3 Source
        {
            get { return source; }
            set { source = value; }
        }
        private global::SoldeVik.Algorithms.Core.Geometry.Geometry geometry;
        public global::SoldeVik.Algorithms.Core.Geometry.Geometry Geometry
        {
            get { return geometry; }
            set { geometry = value; }
        }
        private double tolerance;
        public double Tolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }
        /// <summary>
        /// Stored as a long with no range check, so zero or negative values pass through unchanged.
        /// </summary>
        private long maxIterations;
        public long MaxIterations
        {
            get { return maxIterations; }
            set { maxIterations = value; }
        }
        private double scale;
        public double Scale
        {
            get { return scale; }
            set { scale = value; }
        }
    }
}
