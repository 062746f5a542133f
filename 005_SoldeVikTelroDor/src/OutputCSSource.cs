/*
 * Two serializable choices, AS_INPUT (0) and OTHER (1), each with a localized name and
 * description. Their EnumRes keys start with OutputCSOption, not the type name.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum OutputCSSource
    {
        [LocalizedDisplayName(typeof(EnumRes), "OutputCSOption_AS_INPUT")]
        [LocalizedDescription(typeof(EnumRes), "OutputCSOption_AS_INPUT_Description")]
        AS_INPUT,
        [LocalizedDisplayName(typeof(EnumRes), "OutputCSOption_OTHER")]
        [LocalizedDescription(typeof(EnumRes), "OutputCSOption_OTHER_Description")]
        OTHER
    }
}
