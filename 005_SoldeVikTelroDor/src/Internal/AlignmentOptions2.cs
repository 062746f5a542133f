/*
 * Carries the single switch that AlignmentJob.WriteOutput encodes as flag bit 1.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class AlignmentOptions2
{
    public bool Enabled { get; set; }

}
