using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The kind of a parameter (required, optional, derived).
/// </summary>
internal static class InstanceHolder4477
{
    public static ParameterType csru(IParameter parameter) => parameter.Kind;
}
