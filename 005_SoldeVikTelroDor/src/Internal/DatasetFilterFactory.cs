namespace SoldeVik.TelroDor.Internal;

internal static class DatasetFilterFactory
{
    public static DatasetOptions Create() => new DatasetOptions();
}
