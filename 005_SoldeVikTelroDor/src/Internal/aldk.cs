using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The active definition query of a layer or table.
/// </summary>
internal static class aldk
{
    public static string ewgl(ITableDefinitionQueries definitionQueries) => definitionQueries.DefinitionQuery;
}
