namespace SoldeVik.TelroDor.Internal
{
    internal static class fog
    {
        public static void xxu(float[,] values, int row, int column, float value) => values[row, column] = value;
    }
}
