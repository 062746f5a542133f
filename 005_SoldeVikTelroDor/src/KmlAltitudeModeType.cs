/*
 * Lists three altitude modes, clamped to ground, relative to ground and absolute, each with
 * resource keys and a setting identifier under SoldeVik_ExportKML_Altitude_.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Altitude Mode Type
	/// 
	[Serializable]
	public enum KmlAltitudeModeType
    {
        /// <summary>
        /// CLAMPED_TO_GROUND, value 0, is the default and is paired with the AsIs identifier;
        /// RELATIVE_TO_GROUND pairs with Ground, and ABSOLUTE with SeaLevel.
        /// </summary>
        [SettingIdentifier("SoldeVik_ExportKML_Altitude_AsIs")]
        [LocalizedDescription(typeof(EnumRes), "KmlAltitudeModeType_CLAMPED_TO_GROUND_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlAltitudeModeType_CLAMPED_TO_GROUND")]
        CLAMPED_TO_GROUND = 0,

        [SettingIdentifier("SoldeVik_ExportKML_Altitude_Ground")]
        [LocalizedDescription(typeof(EnumRes), "KmlAltitudeModeType_RELATIVE_TO_GROUND_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlAltitudeModeType_RELATIVE_TO_GROUND")]
        RELATIVE_TO_GROUND = 1,

        [SettingIdentifier("SoldeVik_ExportKML_Altitude_SeaLevel")]
        [LocalizedDescription(typeof(EnumRes), "KmlAltitudeModeType_ABSOLUTE_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlAltitudeModeType_ABSOLUTE")]
        ABSOLUTE = 2
    }
}
