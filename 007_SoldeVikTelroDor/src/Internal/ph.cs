namespace SoldeVik.TelroDor.Internal;

internal static class ph
{
    public static byte[] eei(EncryptedBlob blob, byte[] data) => blob.Unwrap(data);
}
