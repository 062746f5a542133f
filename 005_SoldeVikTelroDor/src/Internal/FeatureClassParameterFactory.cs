using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal static class FeatureClassParameterFactory
{
    public static SourceItemList Create(string toolName, string name, DatasetOptions options, ParameterType type, bool isMultiValue) => new SourceItemList(toolName, name, options, type, isMultiValue);
}
