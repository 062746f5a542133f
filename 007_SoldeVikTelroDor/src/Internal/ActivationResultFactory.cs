namespace SoldeVik.TelroDor.Internal;

internal static class ActivationResultFactory
{
    public static ActivationResult Create() => new ActivationResult();
}
