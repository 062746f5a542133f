using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal static class ParameterCreator
{
    public static FieldParameter CreateField(string toolName, string name, ParameterType type, ParameterDirection direction) => new FieldParameter(toolName, name, type, direction);
    public static FieldParameter CreateFieldParameter(string toolName, string name, ParameterType type, ParameterDirection direction) => new FieldParameter(toolName, name, type, direction);
}
