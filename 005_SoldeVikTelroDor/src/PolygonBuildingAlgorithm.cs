/*
 * Two serializable choices, SIMPLE (0) and ADVANCED (1), each with a localized description, a
 * display name and a SettingIdentifier string of its own.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum PolygonBuildingAlgorithm
    {
        /// <summary>
        /// The SettingIdentifier text is a plain string literal. The compiler checks it against
        /// nothing, and renaming the member leaves it unchanged.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "PolygonBuildingAlgorithm_SIMPLE_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "PolygonBuildingAlgorithm_SIMPLE")]
        [SettingIdentifier("XTools_PolygonBuildingAlgorithm_SIMPLE")]
        SIMPLE,
        [LocalizedDescription(typeof(EnumRes), "PolygonBuildingAlgorithm_ADVANCED_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "PolygonBuildingAlgorithm_ADVANCED")]
        [SettingIdentifier("XTools_PolygonBuildingAlgorithm_ADVANCED")]
        ADVANCED
    }
}
