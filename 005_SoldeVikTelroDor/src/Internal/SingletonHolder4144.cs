namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4144
{
    public static void ffqo(RasterInfo info, int value) => info.Width = value;
}
