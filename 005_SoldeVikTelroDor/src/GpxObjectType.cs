/*
 * Enumerates three GPX element kinds, each tagged with EnumRes resource keys for a localized name
 * and description plus a setting identifier string. Values are set explicitly, so 0, 1 and 2 stay
 * tied to the same members even if the declaration is reordered.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	#region Enumerations

	////// Type of GPX elements
	/// 
	[Serializable]
    public enum GpxObjectType
    {
        /// <summary>
        /// As the zero member, WAYPOINT is what an unassigned GpxObjectType field holds.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "GpxObjectType_WAYPOINT")]
        [LocalizedDescription(typeof(EnumRes), "GpxObjectType_WAYPOINT_Description")]
        [SettingIdentifier("SoldeVik_GPX_WayPoint")]
        WAYPOINT = 0,  // Point

        [LocalizedDisplayName(typeof(EnumRes), "GpxObjectType_ROUTE")]
        [LocalizedDescription(typeof(EnumRes), "GpxObjectType_ROUTE_Description")]
        [SettingIdentifier("SoldeVik_GPX_Route")]
        ROUTE = 1, // Polyline

        [LocalizedDisplayName(typeof(EnumRes), "GpxObjectType_TRACK")]
        [LocalizedDescription(typeof(EnumRes), "GpxObjectType_TRACK_Description")]
        [SettingIdentifier("SoldeVik_GPX_Track")]
        TRACK = 2  // Polyline
    }

    #endregion
}
