using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal static class SharedInstanceHolder134
{
    public static NumericParameter CreateNumericParameter(string toolName, string name, ParameterType type, ParameterDirection direction) => new NumericParameter(toolName, name, type, direction);
}
