namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1344
    {
        public static bool IsNaN(double value) => double.IsNaN(value);
    }
}
