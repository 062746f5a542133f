namespace SoldeVik.TelroDor.Internal;

internal static class oq
{
    public static byte[] edc(ActivationResult result) => result.Payload;
}
