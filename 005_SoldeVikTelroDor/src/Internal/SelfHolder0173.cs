using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0173
{
    public static OutputFeatureClassParameter CreateOutputFeatureClass(string toolName, string name, ParameterType type) => new OutputFeatureClassParameter(toolName, name, type);
    public static OutputFeatureClassParameter CreateOutputFeatureClassParameter(string toolName, string name, ParameterType type) => new OutputFeatureClassParameter(toolName, name, type);
}
