/*
 * Two serializable choices, ALL (0) and WORKSPACE (1), each with a localized display name and
 * description whose EnumRes keys begin with SequenceType_.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum SequenceType
    {
        [LocalizedDisplayName(typeof(EnumRes), "SequenceType_ALL")]
        [LocalizedDescription(typeof(EnumRes), "SequenceType_ALL_Description")]
        ALL,
        [LocalizedDisplayName(typeof(EnumRes), "SequenceType_WORKSPACE")]
        [LocalizedDescription(typeof(EnumRes), "SequenceType_WORKSPACE_Description")]
        WORKSPACE
    }

}
