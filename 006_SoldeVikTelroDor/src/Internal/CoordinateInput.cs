namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Coordenadas de entrada com referência espacial.
    /// </summary>
    internal sealed class CoordinateInput : SpatialReferenceBase
    {
        /// <summary>
        /// Valor X.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Valor Y.
        /// </summary>
        public double Y { get; set; }
    }
}
