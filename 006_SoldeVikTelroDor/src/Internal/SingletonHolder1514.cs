namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1514
    {
        public static bool IsNaN(ref Vector2D point) => !point.IsNumber();
    }
}
