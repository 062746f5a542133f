namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1394
    {
        public static double LengthSquared(ref Vector2D vector) => vector.LengthSquared();
    }
}
