namespace SoldeVik.TelroDor.Internal
{
    internal static class TextEqualityChecker
    {
        public static bool AreEqual(string left, string right) => string.Equals(left, right, System.StringComparison.Ordinal);
    }
}
