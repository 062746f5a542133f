namespace SoldeVik.TelroDor.Internal;

internal static class StateAccessor
{
    public static string Invoke(EncryptedBlob blob) => blob.Text;
}
