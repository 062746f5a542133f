namespace SoldeVik.TelroDor.Internal
{
    internal static class cjh
    {
        public static void rnq(ShapeMeasure measure, double value) => measure.Measure = value;
    }
}
