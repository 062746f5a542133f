using SoldeVik.TelroDor.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The warning message of a geoprocessing parameter.
/// </summary>
internal static class SelfHolder413
{
    public static string fjzh(GpParameterBase parameter) => parameter.Warning;
}
