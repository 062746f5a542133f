namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1724
    {
        public static int CompareX(Vector2D first, Vector2D second) => Vector2D.Compare(first, second);
    }
}
