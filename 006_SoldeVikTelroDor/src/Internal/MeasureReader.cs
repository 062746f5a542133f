namespace SoldeVik.TelroDor.Internal
{
    internal static class MeasureReader
    {
        public static double GetMeasure(ShapeMeasure measure) => measure.Measure;
    }
}
