using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A parameter's direction.
/// </summary>
internal static class InstanceHolder1
{
    public static ParameterDirection GetDirection(IParameter parameter) => parameter.Direction;
}
