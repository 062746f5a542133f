namespace SoldeVik.TelroDor.Internal;

internal static class PropertyGetter
{
    public static object emo(PageSource source, int id) => source.GetValue(id);
}
