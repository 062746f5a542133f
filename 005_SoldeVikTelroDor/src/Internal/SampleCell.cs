using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A cell of the sampling grid: its extent and where it lies against the study area (RandomSamplingToolBase.GenerateRandomPoint).
    /// </summary>
    internal sealed class SampleCell
    {
        public Envelope Extent { get; set; }

        public FilterMode State { get; set; }
    }
}
