/*
 * Two serializable choices, POINT_REMOVE (0) and BEND_SIMPLIFY (1), each with a localized
 * description, a display name and its own SettingIdentifier string. POINT_REMOVE, being 0, is the
 * value of an unassigned field.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum SimplificationAlgorithm
    {
        [LocalizedDescription(typeof(EnumRes), "SimplificationAlgorithm_POINT_REMOVE_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "SimplificationAlgorithm_POINT_REMOVE")]
        [SettingIdentifier("XTools_Simplify_PointRemove")]
        POINT_REMOVE,
        [LocalizedDescription(typeof(EnumRes), "SimplificationAlgorithm_BEND_SIMPLIFY_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "SimplificationAlgorithm_BEND_SIMPLIFY")]
        [SettingIdentifier("XTools_Simplify_BendSimplify")]
        BEND_SIMPLIFY
    }
}
