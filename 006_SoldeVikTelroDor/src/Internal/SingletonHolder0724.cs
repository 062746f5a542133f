namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0724
    {
        public static bool AreEqual(Vector2D first, Vector2D second) => first == second;
    }
}
