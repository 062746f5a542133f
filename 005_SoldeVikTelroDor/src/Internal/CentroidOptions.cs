#nullable enable

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Settings for a combined centroid operation.
    /// </summary>
    internal sealed class CentroidOptions : GroupingSettings
    {
        /// <summary>
        /// Name of the field to use for weighting each geometry when calculating a weighted mean center point.
        /// </summary>
        public string? WeightFieldName { get; set; }

        /// <summary>
        /// Where to put the centroid point that is calculated.
        /// </summary>
        public CentroidLocation PointLocation { get; set; }
    }
}
