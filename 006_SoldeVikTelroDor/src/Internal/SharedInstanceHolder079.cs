namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder079
    {
        public static int tla(ref int? value, int defaultValue) => value.GetValueOrDefault(defaultValue);
    }
}
