/*
 * Two serializable choices, COUNT (0) and SIZE (1). Each has one EnumRes key shared by its
 * description and display name, plus a SettingIdentifier string of its own.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RectangleSideParameter
    {
        [LocalizedDescription(typeof(EnumRes), "RectangleSideParameter_COUNT")]
        [LocalizedDisplayName(typeof(EnumRes), "RectangleSideParameter_COUNT")]
        [SettingIdentifier("XTools_CreateFishnet_COUNT")]
        COUNT,
        [LocalizedDescription(typeof(EnumRes), "RectangleSideParameter_SIZE")]
        [LocalizedDisplayName(typeof(EnumRes), "RectangleSideParameter_SIZE")]
        [SettingIdentifier("XTools_CreateFishnet_SIZE")]
        SIZE
    }

}
