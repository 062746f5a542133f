namespace SoldeVik.TelroDor.Internal
{
    internal static class bro
    {
        public static void qec(ColorStyle.Color color, int red) => color.Red = (byte)red;
    }
}
