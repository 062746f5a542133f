/*
 * Chooses meters or feet for altitudes. Each carries resource keys and a setting identifier under
 * SoldeVik_ExportKML_.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Altitude Units Type
	/// 
	[Serializable]
	public enum KmlAltitudeUnitsType
    {
        /// <summary>
        /// METERS, value 0, is the default.
        /// </summary>
        [SettingIdentifier("SoldeVik_ExportKML_Meters")]
        [LocalizedDescription(typeof(EnumRes), "KmlAltitudeUnitsType_METERS_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlAltitudeUnitsType_METERS")]
        METERS = 0,

        [SettingIdentifier("SoldeVik_ExportKML_Feet")]
        [LocalizedDescription(typeof(EnumRes), "KmlAltitudeUnitsType_FEET_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlAltitudeUnitsType_FEET")]
        FEET = 1
    }
}
