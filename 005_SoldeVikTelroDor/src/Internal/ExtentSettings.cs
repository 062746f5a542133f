using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ExtentSettings : SpatialReferenceBase
    {
        private Envelope extent;
        private double tolerance;

        /// <summary>
        /// Gets or sets the extent.
        /// </summary>
        public Envelope Extent
        {
            get => extent;
            set => extent = value;
        }

        /// <summary>
        /// Gets or sets the tolerance.
        /// </summary>
        public double Tolerance
        {
            get => tolerance;
            set => tolerance = value;
        }
    }
}
