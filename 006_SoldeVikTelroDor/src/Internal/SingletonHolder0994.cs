namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0994
    {
        public static void Invoke(ShapeMeasure measure, double value) => measure.Offset = value;
    }
}
