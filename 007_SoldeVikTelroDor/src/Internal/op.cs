namespace SoldeVik.TelroDor.Internal;

internal static class op
{
    public static ObriNo.Licensing.Core.ActivationError eda(ActivationResult result) => result.Status;
}
