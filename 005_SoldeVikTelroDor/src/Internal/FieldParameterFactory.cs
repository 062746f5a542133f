using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal static class FieldParameterFactory
{
    public static FieldSelector CreateFieldSelector(string toolName, string name, ParameterType type, ParameterDirection direction) => new FieldSelector(toolName, name, type, direction);
}
