using SoldeVik.TelroDor.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The error message of a geoprocessing parameter.
/// </summary>
internal static class SelfHolder412
{
    public static string fjzf(GpParameterBase parameter) => parameter.Error;
}
