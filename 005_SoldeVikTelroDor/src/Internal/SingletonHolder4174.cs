namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4174
{
    public static void ffqu(RasterInfo info, int value) => info.OffsetY = value;
}
