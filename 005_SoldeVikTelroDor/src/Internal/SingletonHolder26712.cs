namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder26712
{
    public static bool Invoke(FeatureQuery query) => query.UseSelection;
    public static bool dycu(FeatureQuery query) => query.UseSelection;
}
