/*
 * Two serializable choices, EXTENT (0) and FEATURES (1), each with a localized name and
 * description. Each also carries its own SettingIdentifier string, written out as given and
 * separate from the member name.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RandomInputType
    {
        [LocalizedDisplayName(typeof(EnumRes), "RandomInputType_EXTENT")]
        [LocalizedDescription(typeof(EnumRes), "RandomInputType_EXTENT_Description")]
        [SettingIdentifier("XTools_CalculateGeometry_Geodesic")]
        EXTENT,
        [LocalizedDisplayName(typeof(EnumRes), "RandomInputType_FEATURES")]
        [LocalizedDescription(typeof(EnumRes), "RandomInputType_FEATURES_Description")]
        [SettingIdentifier("XTools_CalculateGeometry_Planar")]
        FEATURES
    }
}
