/*
 * Three serializable choices, TOTAL (0), PERCENTAGE (1) and MAX_PER_FEATURE (2). Each member's
 * description and display name share one EnumRes key.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RandomPointsNumberType
    {
        [LocalizedDescription(typeof(EnumRes), "RandomPointsNumberType_TOTAL")]
        [LocalizedDisplayName(typeof(EnumRes), "RandomPointsNumberType_TOTAL")]
        TOTAL,
        [LocalizedDescription(typeof(EnumRes), "RandomPointsNumberType_PERCENTAGE")]
        [LocalizedDisplayName(typeof(EnumRes), "RandomPointsNumberType_PERCENTAGE")]
        PERCENTAGE,
        /// <summary>
        /// MAX_PER_FEATURE is 2 only by position, so a member inserted above it would shift its
        /// value.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "RandomPointsNumberType_MAX_PER_FEATURE")]
        [LocalizedDisplayName(typeof(EnumRes), "RandomPointsNumberType_MAX_PER_FEATURE")]
        MAX_PER_FEATURE
    }

}
