namespace SoldeVik.TelroDor.Internal
{
    internal static class MeasureWriter
    {
        public static void SetMeasure(ShapeMeasure measure, double value) => measure.Measure = value;
    }
}
