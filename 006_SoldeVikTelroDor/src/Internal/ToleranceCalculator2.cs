namespace SoldeVik.TelroDor.Internal
{
    internal static class ToleranceCalculator2
    {
        public static double ntm(double size) => size * 1e-6;
    }
}
