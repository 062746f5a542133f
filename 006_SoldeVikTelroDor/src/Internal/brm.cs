namespace SoldeVik.TelroDor.Internal
{
    internal static class brm
    {
        public static void qdy(ColorStyle.Color color, int blue) => color.Blue = (byte)blue;
    }
}
