/*
 * Chooses planar (0) or geodesic (1) measurement. Each uses one resource key for both description
 * and name, and a setting identifier under SoldeVik_CalculateGeometry_.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// Type of measurement to be used in the tool
	/// 
	[Serializable]
	public enum MeasurementType
    {
        [LocalizedDescription(typeof(EnumRes), "MeasurementType_PLANAR")]
        [LocalizedDisplayName(typeof(EnumRes), "MeasurementType_PLANAR")]
        [SettingIdentifier("SoldeVik_CalculateGeometry_Planar")]
        PLANAR = 0,
        [LocalizedDescription(typeof(EnumRes), "MeasurementType_GEODESIC")]
        [LocalizedDisplayName(typeof(EnumRes), "MeasurementType_GEODESIC")]
        [SettingIdentifier("SoldeVik_CalculateGeometry_Geodesic")]
        GEODESIC = 1,
    }
}
