namespace SoldeVik.TelroDor.Internal
{
    internal static class brn
    {
        public static void qea(ColorStyle.Color color, int green) => color.Green = (byte)green;
    }
}
