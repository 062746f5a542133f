namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0303
{
    public static string dvyc() => Tools.Properties.Resources.ErrorInvalidExtent;
}
