using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0193
{
    public static LinearUnitParameter CreateLinearUnit(string toolName, string name, ParameterType type, ParameterDirection direction) => new LinearUnitParameter(toolName, name, type, direction);
}
