namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4064
{
    public static void ffpy(NativeContext context) => context.Dispose();
}
