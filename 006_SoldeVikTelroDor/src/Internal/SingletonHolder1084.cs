namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1084
    {
        public static Vector2D wrg(Vector2D vector) => vector * (1.0 / vector.Length());
    }
}
