/*
 * Two serializable choices, FEATURE_CLASSES (0) and FEATURE_LAYERS (1), each with a localized
 * display name and a separate _Description key for its description. Neither carries a
 * SettingIdentifier.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum SplitByAttributesOutputType
    {
        [LocalizedDisplayName(typeof(EnumRes), "SplitByAttributesOutputType_FEATURE_CLASSES")]
        [LocalizedDescription(typeof(EnumRes), "SplitByAttributesOutputType_FEATURE_CLASSES_Description")]
        FEATURE_CLASSES,
        [LocalizedDisplayName(typeof(EnumRes), "SplitByAttributesOutputType_FEATURE_LAYERS")]
        [LocalizedDescription(typeof(EnumRes), "SplitByAttributesOutputType_FEATURE_LAYERS_Description")]
        FEATURE_LAYERS
    }
}
