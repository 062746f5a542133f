namespace SoldeVik.TelroDor.Internal;

internal static class ActivationResultData
{
    public static void Set(ActivationResult item, byte[] value) => item.Payload = value;
}
