namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4972
{
    public static bool Invoke(TransformOptions options) => options.IsReversed;
}
