using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Records the kind of datastore an output parameter writes to (a tool's usage statistics).
/// </summary>
internal static class OutputParameterSetter
{
    public static void Apply(OutputFeatureClassParameter parameter, string componentName) => ParameterStatistics.SetOutputDatastoreType(parameter, componentName);
}
