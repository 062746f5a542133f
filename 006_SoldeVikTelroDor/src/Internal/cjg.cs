namespace SoldeVik.TelroDor.Internal
{
    internal static class cjg
    {
        public static double rno(ShapeMeasure measure) => measure.Offset;
    }
}
