/*
 * Three serializable choices, Save (0), AlwaysOn (1) and AlwaysOff (2), each with only a localized
 * display name from EnumRes and no description attribute.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum OpenOutputFolderOption
    {
        [LocalizedDisplayName(typeof(EnumRes), "OpenOutputFolderOption_Save")]
        Save,
        [LocalizedDisplayName(typeof(EnumRes), "OpenOutputFolderOption_AlwaysOn")]
        AlwaysOn,
        [LocalizedDisplayName(typeof(EnumRes), "OpenOutputFolderOption_AlwaysOff")]
        AlwaysOff
    }
}
