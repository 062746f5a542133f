using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder43911
{
    public static void SetBufferSource(SplitPolygonsParameters parameters, SplitPolygonsBufferSource bufferSource) => parameters.BufferSource = bufferSource;
}
