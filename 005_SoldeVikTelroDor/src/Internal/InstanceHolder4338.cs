using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The direction of a parameter.
/// </summary>
internal static class InstanceHolder4338
{
    public static ParameterDirection cues(IParameter parameter) => parameter.Direction;
}
