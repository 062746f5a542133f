using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder41611
{
    public static void dyog(SplitPolygonsCursor cursor, SplitPolygonsBufferSource bufferSource) => cursor.BufferSource = bufferSource;
}
