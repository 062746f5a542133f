namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1104
    {
        public static double wrk(Vector2D first, Vector2D second) => first * second;
    }
}
