namespace SoldeVik.TelroDor.Internal
{
    internal static class cjq
    {
        public static ShapeMeasure roi() => new ShapeMeasure();
    }
}
