using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal static class SpatialRefParameterFactory
{
    public static SpatialReferenceParameter Create(string toolName, string name, ParameterType type, ParameterDirection direction) => new SpatialReferenceParameter(toolName, name, type, direction);
}
