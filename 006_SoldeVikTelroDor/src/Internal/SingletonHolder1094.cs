namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1094
    {
        public static Vector2D Subtract(Vector2D first, Vector2D second) => first - second;
    }
}
