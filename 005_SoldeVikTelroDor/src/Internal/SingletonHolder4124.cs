namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4124
{
    public static void ffqk(float[,] values, int row, int column, float value) => values[row, column] = value;
}
