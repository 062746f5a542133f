/*
 * Two serializable choices, BEZIER (0) and BSPLINES (1), each with a localized description and
 * display name from EnumRes. Unlike several sibling enums, neither has a SettingIdentifier.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum SmoothingAlgorithm
    {
        [LocalizedDescription(typeof(EnumRes), "SmoothingAlgorithm_BEZIER_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "SmoothingAlgorithm_BEZIER")]
        BEZIER,
        [LocalizedDescription(typeof(EnumRes), "SmoothingAlgorithm_BSPLINES_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "SmoothingAlgorithm_BSPLINES")]
        BSPLINES
    }
}
