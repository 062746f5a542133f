namespace SoldeVik.TelroDor.Internal;

internal static class TextComparer
{
    public static bool AreEqual(string a, string b) => string.Equals(a, b);

}
