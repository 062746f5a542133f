namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4953
{
    public static double Invoke(TransformOptions options) => options.Ratio;
}
