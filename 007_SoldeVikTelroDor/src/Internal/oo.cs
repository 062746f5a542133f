namespace SoldeVik.TelroDor.Internal;

internal static class oo
{
    public static ActivationResult ecy(ActivationContext context, string activationKey, string releaseKey, byte[] payload, string code, int number) => context.Activate(activationKey, releaseKey, payload, code, number);
}
