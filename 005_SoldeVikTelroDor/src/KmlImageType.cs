/*
 * Chooses PNG or JPEG images, with PNG as value 0 and so the default. Each carries resource keys
 * and a setting identifier under SoldeVik_ExportKML_.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Image Type
	/// 
	[Serializable]
	public enum KmlImageType
    {
        [LocalizedDescription(typeof(EnumRes), "KmlImageType_PNG_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlImageType_PNG")]
        [SettingIdentifier("SoldeVik_ExportKML_PNG")]
        PNG = 0,

        [LocalizedDescription(typeof(EnumRes), "KmlImageType_JPEG_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlImageType_JPEG")]
        [SettingIdentifier("SoldeVik_ExportKML_JPEG")]
        JPEG = 1
    }
}
