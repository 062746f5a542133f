/*
 * Two serializable choices, RANDOM (0) and QUASI_RANDOM (1), each with a localized display name,
 * description and SettingIdentifier string. The same two identifier strings also appear on
 * RandomInputType's EXTENT and FEATURES.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RandomizationType
    {
        [LocalizedDisplayName(typeof(EnumRes), "RandomizationType_RANDOM")]
        [LocalizedDescription(typeof(EnumRes), "RandomizationType_RANDOM_Description")]
        [SettingIdentifier("XTools_CalculateGeometry_Geodesic")]
        RANDOM,
        [LocalizedDisplayName(typeof(EnumRes), "RandomizationType_QUASI_RANDOM")]
        [LocalizedDescription(typeof(EnumRes), "RandomizationType_QUASI_RANDOM_Description")]
        [SettingIdentifier("XTools_CalculateGeometry_Planar")]
        QUASI_RANDOM
    }

}
