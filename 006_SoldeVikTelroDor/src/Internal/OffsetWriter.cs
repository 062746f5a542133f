namespace SoldeVik.TelroDor.Internal
{
    internal static class OffsetWriter
    {
        public static void SetOffset(ShapeMeasure measure, double value) => measure.Offset = value;
    }
}
