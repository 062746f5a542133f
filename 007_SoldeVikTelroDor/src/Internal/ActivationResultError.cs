namespace SoldeVik.TelroDor.Internal;

internal static class ActivationResultError
{
    public static void Set(ActivationResult item, ObriNo.Licensing.Core.ActivationError value) => item.Status = value;
}
