namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Represents a geometry with a distance.
    /// </summary>
    /// <typeparam name="T">The geometry type.</typeparam>
    internal sealed class BufferRequest<T>
    {
        private T geometry;
        private double distance;

        public BufferRequest(T geometry, double distance)
        {
            Geometry = geometry;
            Distance = distance;
        }

        /// <summary>
        /// Gets or sets the geometry.
        /// </summary>
        public T Geometry
        {
            get => geometry;

            set => geometry = value;
        }

        /// <summary>
        /// Gets or sets the distance.
        /// </summary>
        public double Distance
        {
            get => distance;
            set => distance = value;
        }
    }
}
