namespace SoldeVik.TelroDor.Internal
{
    internal static class brz
    {
        public static string qey(string prefix, int number) => string.Concat(prefix, number.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static string qey(string format, System.Type type) => string.Format(format, type);
    }
}
