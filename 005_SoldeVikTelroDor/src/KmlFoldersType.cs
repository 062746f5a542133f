/*
 * Chooses whether folders are not created or are built by field. The resource keys use the
 * KmlLabelByType_ prefix, so they sit under that prefix in EnumRes; DONT_CREATE_FOLDERS is 0 and
 * the default.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Folders Type
	/// 
	[Serializable]
	public enum KmlFoldersType
    {
        [LocalizedDescription(typeof(EnumRes), "KmlLabelByType_DONT_CREATE_FOLDERS_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlLabelByType_DONT_CREATE_FOLDERS")]
        DONT_CREATE_FOLDERS = 0,

        [LocalizedDescription(typeof(EnumRes), "KmlLabelByType_BY_FIELD_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlLabelByType_BY_FIELD")]
        BY_FIELD = 1
    }
}
