namespace SoldeVik.TelroDor.Internal
{
    internal static class OffsetReader
    {
        public static double GetOffset(ShapeMeasure measure) => measure.Offset;
    }
}
