namespace SoldeVik.TelroDor.Internal;

internal static class ProviderHelper
{
    public static byte[] Invoke(EncryptedBlob blob) => blob.Data;

    public static string ene(EncryptedBlob blob) => blob.Text;
}
