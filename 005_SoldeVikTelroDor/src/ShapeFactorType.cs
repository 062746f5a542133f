/*
 * Two serializable choices, THINNESS (0) and CIRCULARITY (1), each with a SettingIdentifier
 * string, a localized description and a display name. Listing the SettingIdentifier attribute
 * first has no effect on meaning.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum ShapeFactorType
    {
        [SettingIdentifier("XTools_EliminateSlivers_Thinness")]
        [LocalizedDescription(typeof(EnumRes), "ShapeFactorType_THINNESS_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "ShapeFactorType_THINNESS")]
        THINNESS,
        [SettingIdentifier("XTools_EliminateSlivers_Circularity")]
        [LocalizedDescription(typeof(EnumRes), "ShapeFactorType_CIRCULARITY_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "ShapeFactorType_CIRCULARITY")]
        CIRCULARITY
    }
}
