namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1404
    {
        public static bool wts(double value) => double.IsPositiveInfinity(value);
    }
}
