using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder40611
{
    public static SplitPolygonsBufferSource dynm(SplitPolygonsParameters parameters) => parameters.BufferSource;
}
