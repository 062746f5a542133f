namespace SoldeVik.TelroDor.Internal
{
    internal static class brl
    {
        public static void qdw(ColorStyle.Color color, int alpha) => color.Alpha = (byte)alpha;
    }
}
