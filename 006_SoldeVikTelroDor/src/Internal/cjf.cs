namespace SoldeVik.TelroDor.Internal
{
    internal static class cjf
    {
        public static double rnm(ShapeMeasure measure) => measure.Measure;
    }
}
