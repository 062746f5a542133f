namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4992
{
    public static bool Invoke(TransformOptions options) => options.IsClosed;
}
