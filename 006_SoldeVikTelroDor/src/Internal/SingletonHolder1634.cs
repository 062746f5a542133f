namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1634
    {
        public static void SetNaN(ref Vector2D point) => point.Invalidate();
    }
}
