/*
 * Chooses geodesic or planar distance, with the same setting identifiers as MeasurementType but
 * opposite integers.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// Type of distance method to be used in the tool
	/// 
	[Serializable]
	public enum NearMethodType
    {
        /// <summary>
        /// GEODESIC is 0 here but 1 in MeasurementType, so casting one enum to the other through
        /// int would turn geodesic into planar.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "NearMethodType_GEODESIC")]
        [LocalizedDescription(typeof(EnumRes), "NearMethodType_GEODESIC_Description")]
        [SettingIdentifier("SoldeVik_CalculateGeometry_Geodesic")]
        GEODESIC = 0,
        [LocalizedDisplayName(typeof(EnumRes), "NearMethodType_PLANAR")]
        [LocalizedDescription(typeof(EnumRes), "NearMethodType_PLANAR_Description")]
        [SettingIdentifier("SoldeVik_CalculateGeometry_Planar")]
        PLANAR = 1,
    }
}
