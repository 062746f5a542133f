/*
 * Two serializable choices, CONSTANT (0) and FIELD (1). Each member's display name and description
 * use a single EnumRes key, so both resolve to the same text.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RandomPointsNumberSource
    {
        [LocalizedDescription(typeof(EnumRes), "RandomPointsNumberSource_CONSTANT")]
        [LocalizedDisplayName(typeof(EnumRes), "RandomPointsNumberSource_CONSTANT")]
        CONSTANT,
        [LocalizedDescription(typeof(EnumRes), "RandomPointsNumberSource_FIELD")]
        [LocalizedDisplayName(typeof(EnumRes), "RandomPointsNumberSource_FIELD")]
        FIELD
    }
}
