namespace SoldeVik.TelroDor.Internal;

internal static class ProviderHelper
{
    public static byte[] Invoke(EncryptedBlob blob) => blob.Data;
}
