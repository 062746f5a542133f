/*
 * Two serializable choices, REMOVE_DUPLICATES (0) and KEEP_DUPLICATES (1). Each member's display
 * name and description share one EnumRes key, and REMOVE_DUPLICATES, being 0, is the default
 * value.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RemoveDuplicatesType
    {
        [LocalizedDisplayName(typeof(EnumRes), "RemoveDuplicatesType_REMOVE_DUPLICATES")]
        [LocalizedDescription(typeof(EnumRes), "RemoveDuplicatesType_REMOVE_DUPLICATES")]
        REMOVE_DUPLICATES,
        [LocalizedDisplayName(typeof(EnumRes), "RemoveDuplicatesType_KEEP_DUPLICATES")]
        [LocalizedDescription(typeof(EnumRes), "RemoveDuplicatesType_KEEP_DUPLICATES")]
        KEEP_DUPLICATES
    }
}
