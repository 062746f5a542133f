namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder068
{
    public static string eiaa(SourceProperties options) => options.SourceIdFieldName;
}
