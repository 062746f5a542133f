/*
 * Two serializable choices, ALL (0) and DUPLICATES (1). Each member's description and display name
 * use one EnumRes key, so both resolve to the same text.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum OutputRecordsOption
    {
        [LocalizedDescription(typeof(EnumRes), "OutputRecordsOption_ALL")]
        [LocalizedDisplayName(typeof(EnumRes), "OutputRecordsOption_ALL")]
        ALL,
        [LocalizedDescription(typeof(EnumRes), "OutputRecordsOption_DUPLICATES")]
        [LocalizedDisplayName(typeof(EnumRes), "OutputRecordsOption_DUPLICATES")]
        DUPLICATES
    }


}
