namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1144
    {
        public static Vector2D Add(Vector2D first, Vector2D second) => first + second;
    }
}
