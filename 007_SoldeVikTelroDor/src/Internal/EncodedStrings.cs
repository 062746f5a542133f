/*
 * Holds one label string, produced by StringDecryptor when the type is first initialized.
 */
namespace SoldeVik.TelroDor.Internal;

internal static class EncodedStrings
{
    public static readonly string DefaultLabel = StringDecryptor.DecryptString("", 58195);
}
