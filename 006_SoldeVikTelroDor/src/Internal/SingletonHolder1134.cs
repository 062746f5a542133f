namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1134
    {
        public static Vector2D Multiply(Vector2D vector, double factor) => vector * factor;
    }
}
