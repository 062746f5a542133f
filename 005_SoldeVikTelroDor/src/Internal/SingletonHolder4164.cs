namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4164
{
    public static void ffqs(RasterInfo info, int value) => info.OffsetX = value;
}
