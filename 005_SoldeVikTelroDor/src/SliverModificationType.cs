/*
 * Four serializable choices, LABEL (0), DELETE (1), MERGE_BY_AREA (2) and MERGE_BY_LENGTH (3).
 * Each has a SettingIdentifier string and one EnumRes key shared by its description and display
 * name.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum SliverModificationType
    {
        [SettingIdentifier("XTools_EliminateSlivers_LabelSlivers")]
        [LocalizedDescription(typeof(EnumRes), "SliverModificationType_LABEL")]
        [LocalizedDisplayName(typeof(EnumRes), "SliverModificationType_LABEL")]
        LABEL,
        [SettingIdentifier("XTools_EliminateSlivers_DeleteSlivers")]
        [LocalizedDescription(typeof(EnumRes), "SliverModificationType_DELETE")]
        [LocalizedDisplayName(typeof(EnumRes), "SliverModificationType_DELETE")]
        DELETE,
        /// <summary>
        /// MERGE_BY_AREA and MERGE_BY_LENGTH are 2 and 3 only because of where they sit. A member
        /// inserted above them would shift both values and change what any stored number means.
        /// </summary>
        [SettingIdentifier("XTools_EliminateSlivers_MergeByArea")]
        [LocalizedDescription(typeof(EnumRes), "SliverModificationType_MERGE_BY_AREA")]
        [LocalizedDisplayName(typeof(EnumRes), "SliverModificationType_MERGE_BY_AREA")]
        MERGE_BY_AREA,
        [SettingIdentifier("XTools_EliminateSlivers_MergeByLength")]
        [LocalizedDescription(typeof(EnumRes), "SliverModificationType_MERGE_BY_LENGTH")]
        [LocalizedDisplayName(typeof(EnumRes), "SliverModificationType_MERGE_BY_LENGTH")]
        MERGE_BY_LENGTH
    }
}
