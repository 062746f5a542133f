/*
 * Lists the three geometry kinds a feature can be drawn as. Each member carries resource keys
 * under the GeometryType_ prefix rather than GraphicsType_, plus its own setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// Type of features to draw
	/// 
	[Serializable]
	public enum GraphicsType
    {
        /// <summary>
        /// Point is value 0, so it is the default of an unassigned GraphicsType.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "GeometryType_Point_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "GeometryType_Point")]
        [SettingIdentifier("SoldeVik_Point")]
        Point = 0,

        [LocalizedDescription(typeof(EnumRes), "GeometryType_Polyline_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "GeometryType_Polyline")]
        [SettingIdentifier("SoldeVik_Polyline")]
        Polyline = 1,

        [LocalizedDescription(typeof(EnumRes), "GeometryType_Polygon_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "GeometryType_Polygon")]
        [SettingIdentifier("SoldeVik_Polygon")]
        Polygon = 2
    }
}
