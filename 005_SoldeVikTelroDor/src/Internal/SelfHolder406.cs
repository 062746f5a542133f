using SoldeVik.TelroDor.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The tool parameter that a geoprocessing parameter adapts.
/// </summary>
internal static class SelfHolder406
{
    public static IParameter fjyt(GpParameterBase parameter) => parameter.ToolParameter;
}
