namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The data source selected in a dataset list.
/// </summary>
internal static class ParameterResolver
{
    public static IDataSource cvoq(IDataSourceCollection2 sources) => sources.Selected;
}
