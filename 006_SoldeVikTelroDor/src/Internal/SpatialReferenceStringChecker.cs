namespace SoldeVik.TelroDor.Internal
{
    internal static class SpatialReferenceStringChecker
    {
        public static bool nlx(string value) => string.IsNullOrEmpty(value);

        public static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);

        public static bool IsEmpty(string value) => string.IsNullOrEmpty(value);

        public static bool IsBlank(string value) => string.IsNullOrWhiteSpace(value);
    }
}
