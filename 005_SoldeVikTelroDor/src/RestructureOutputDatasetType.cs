/*
 * Two serializable choices numbered from 1, FEATURECLASS = 1 and TABLE = 2, so the default value
 * of this type matches neither. Each has a localized description, a display name and a
 * SettingIdentifier string.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RestructureOutputDatasetType
    {
        [LocalizedDescription(typeof(EnumRes), "RestructureOutputDatasetType_FEATURECLASS_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "RestructureOutputDatasetType_FEATURECLASS")]
        [SettingIdentifier("XTools_Polygon")]
        FEATURECLASS = 1,
        [LocalizedDescription(typeof(EnumRes), "RestructureOutputDatasetType_TABLE_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "RestructureOutputDatasetType_TABLE")]
        [SettingIdentifier("XTools_Table")]
        TABLE
    }
}
