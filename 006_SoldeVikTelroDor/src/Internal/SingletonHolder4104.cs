namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4104
    {
        public static void xom(Transform transform, double tolerance) => transform.Tolerance = tolerance;
    }
}
