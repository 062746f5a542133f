using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Records the kind of datastore an input parameter reads (a tool's usage statistics).
/// </summary>
internal static class DataSourceParameterSetter
{
    public static void Apply(SourceItemList parameter, string componentName) => ParameterStatistics.SetInputDatastoreType(parameter, componentName);
}
