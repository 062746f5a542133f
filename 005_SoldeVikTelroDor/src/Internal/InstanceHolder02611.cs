namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder02611
{
    public static bool cszk(IDataSourceCollection2 sources) => sources.Sources.Count > 1;
}
