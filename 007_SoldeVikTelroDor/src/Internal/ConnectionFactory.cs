namespace SoldeVik.TelroDor.Internal;

internal static class ConnectionFactory
{
    public static ActivationContext ecu(CallResult engine) => engine.OpenStore();
}
