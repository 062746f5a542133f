namespace SoldeVik.TelroDor.Internal;

internal static class TextConverter
{
    public static string efa(int value) => KeyHelper.ToHexId(value);
}
