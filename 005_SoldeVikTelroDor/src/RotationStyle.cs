/*
 * Two serializable choices, GEOGRAPHIC (0) and ARITHMETIC (1), each with a localized name and
 * description. Unlike most sibling enums, their SettingIdentifier strings have no XTools_ prefix.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RotationStyle
    {
        [LocalizedDisplayName(typeof(EnumRes), "RotationStyle_GEOGRAPHIC")]
        [LocalizedDescription(typeof(EnumRes), "RotationStyle_GEOGRAPHIC_Description")]
        [SettingIdentifier("RotationStyle_Geographic")]
        GEOGRAPHIC,
        [LocalizedDisplayName(typeof(EnumRes), "RotationStyle_ARITHMETIC")]
        [LocalizedDescription(typeof(EnumRes), "RotationStyle_ARITHMETIC_Description")]
        [SettingIdentifier("RotationStyle_Arithmetic")]
        ARITHMETIC
    }
}
