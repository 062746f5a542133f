namespace SoldeVik.TelroDor.Internal;

internal static class pm
{
    public static byte[] ees(bd session, byte[] data, byte[] key) => session.Decrypt(data, key);
}
