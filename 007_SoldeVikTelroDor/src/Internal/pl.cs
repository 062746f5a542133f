namespace SoldeVik.TelroDor.Internal;

internal static class pl
{
    public static byte[] eeq(bd session, byte[] data, byte[] key) => session.Encrypt(data, key);
}
