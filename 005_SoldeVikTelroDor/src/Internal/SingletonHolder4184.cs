namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4184
{
    public static void ffqw(RasterInfo info, float[,] values) => info.Values = values;
}
