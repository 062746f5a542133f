namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0984
    {
        public static void Invoke(ShapeMeasure measure, double value) => measure.Measure = value;
    }
}
