/*
 * Holds the settings that GeometryBlockSource packs into its header: the tolerance as raw bits,
 * and the mode and two booleans as flag bits.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ExportOptions3
    {
        public double Tolerance { get; set; } = 1.1;

        public ActivationMode Mode { get; set; } = ActivationMode.Auto;

        public bool PreserveCurves { get; set; }

        public bool UseSpatialIndex { get; set; }

        public bool ClipToExtent { get; set; }
    } // ExportOptions3
} // SoldeVik.TelroDor.Internal
