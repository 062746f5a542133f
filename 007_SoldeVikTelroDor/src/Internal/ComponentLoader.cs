namespace SoldeVik.TelroDor.Internal;

internal static class ComponentLoader
{
    public static int eey(ActivationContext context) => context.GetResultCode();
}
