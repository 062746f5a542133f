/*
 * Three serializable choices, NONE (0), CREATE_ONE (1) and CREATE_TWO (2), each with a localized
 * display name, a description and a SettingIdentifier string. NONE, being 0, is what an unassigned
 * field holds.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum SplitAdjacentPolylinesMethod
    {
        [LocalizedDisplayName(typeof(EnumRes), "SplitAdjacentPolylinesMethod_NONE")]
        [LocalizedDescription(typeof(EnumRes), "SplitAdjacentPolylinesMethod_NONE_Description")]
        [SettingIdentifier("XTools_ConvertPolygon2Polyline_SplitMethod_None")]
        NONE,
        [LocalizedDisplayName(typeof(EnumRes), "SplitAdjacentPolylinesMethod_CREATE_ONE")]
        [LocalizedDescription(typeof(EnumRes), "SplitAdjacentPolylinesMethod_CREATE_ONE_Description")]
        [SettingIdentifier("XTools_ConvertPolygon2Polyline_SplitMethod_CreateOne")]
        CREATE_ONE,
        /// <summary>
        /// CREATE_TWO is 2 by position alone. Adding new members after it leaves the numbers
        /// already stored unchanged.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "SplitAdjacentPolylinesMethod_CREATE_TWO")]
        [LocalizedDescription(typeof(EnumRes), "SplitAdjacentPolylinesMethod_CREATE_TWO_Description")]
        [SettingIdentifier("XTools_ConvertPolygon2Polyline_SplitMethod_CreateTwo")]
        CREATE_TWO
    }
}
