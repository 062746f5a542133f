/*
 * Unwraps an IRasterLayer into an ArcGIS StandaloneTable through EnvelopeExtractor.Unwrap.
 */
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class StandaloneTableExtensions
{
    public static StandaloneTable ToStandaloneTable(this IRasterLayer a)
    {
        return EnvelopeExtractor.Unwrap<StandaloneTable>(a);
    }
}
