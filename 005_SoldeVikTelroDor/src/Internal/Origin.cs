namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Origin : SpatialReferenceBase
    {
        private double x;
        private double y;

        /// <summary>
        /// Gets or sets the X-coordinate.
        /// </summary>
        public double X
        {
            get => x;
            set => x = value;
        }

        /// <summary>
        /// Gets or sets the Y-coordinate.
        /// </summary>
        public double Y
        {
            get => y;
            set => y = value;
        }
    }
}
