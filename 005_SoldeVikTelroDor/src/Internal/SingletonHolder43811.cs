namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder43811
{
    public static bool dypy(SourceProperties options) => options.AddSourceIdField;
    public static bool GetAddInputIdField(SourceProperties options) => options.AddSourceIdField;
}
