/*
 * Two serializable choices, InputTable (0) and NewTable (1), written in Pascal case unlike most
 * sibling enums. Each member's display name and description use the same EnumRes key.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RasterStatisticsOutputType
    {
        [LocalizedDisplayName(typeof(EnumRes), "RasterStatisticsOutputType_InputTable")]
        [LocalizedDescription(typeof(EnumRes), "RasterStatisticsOutputType_InputTable")]
        InputTable,
        [LocalizedDisplayName(typeof(EnumRes), "RasterStatisticsOutputType_NewTable")]
        [LocalizedDescription(typeof(EnumRes), "RasterStatisticsOutputType_NewTable")]
        NewTable
    }
}
