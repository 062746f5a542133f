namespace SoldeVik.TelroDor.Internal
{
    internal static class cji
    {
        public static void rns(ShapeMeasure measure, double value) => measure.Offset = value;
    }
}
