namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1154
    {
        public static double Length(ref Vector2D vector) => vector.Length();
    }
}
