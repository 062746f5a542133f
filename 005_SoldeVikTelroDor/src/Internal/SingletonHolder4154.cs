namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4154
{
    public static void ffqq(RasterInfo info, int value) => info.Height = value;
}
