namespace SoldeVik.TelroDor.Internal;

internal static class IdentityProvider
{
    public static string Invoke(EncryptedBlob blob) => blob.Text;

    public static byte[] eng(EncryptedBlob blob) => blob.Data;
}
