namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hidden strings (geoprocessing tool names) by their keys: decoded through StringResourceDecoder, which decodes none.
/// </summary>
internal static class glv
{
    public static string dwmf(int key) => StringResourceDecoder.Decrypt(string.Empty, key);

    public static string dwmb(int key) => StringResourceDecoder.Decrypt(string.Empty, key);

    public static string dwng() => StringResourceDecoder.Decrypt(string.Empty, 0);

    public static string dwnk(string text) => text;

    public static string cwqd(string text) => text;
}
