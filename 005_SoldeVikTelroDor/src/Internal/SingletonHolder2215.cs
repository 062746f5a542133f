namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2215
{
    public static bool cnwv(string value) => string.IsNullOrEmpty(value);
}
