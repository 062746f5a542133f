/*
 * Chooses where an altitude comes from: none, the layer, the Z coordinate, a field or a fixed
 * value, numbered 0 to 4. Members carry display and description keys but no setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Altitude Type
	/// 
	[Serializable]
	public enum KmlAltitudeType
    {
        /// <summary>
        /// NO_ALTITUDE is 0, so an unset field holds NO_ALTITUDE.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "KmlAltitudeType_NO_ALTITUDE")]
        [LocalizedDescription(typeof(EnumRes), "KmlAltitudeType_NO_ALTITUDE_Description")]
        NO_ALTITUDE = 0,

        [LocalizedDisplayName(typeof(EnumRes), "KmlAltitudeType_LAYER")]
        [LocalizedDescription(typeof(EnumRes), "KmlAltitudeType_LAYER_Description")]
        LAYER = 1,

        [LocalizedDisplayName(typeof(EnumRes), "KmlAltitudeType_Z_COORDINATE")]
        [LocalizedDescription(typeof(EnumRes), "KmlAltitudeType_Z_COORDINATE_Description")]
        Z_COORDINATE = 2,

        [LocalizedDisplayName(typeof(EnumRes), "KmlAltitudeType_FIELD")]
        [LocalizedDescription(typeof(EnumRes), "KmlAltitudeType_FIELD_Description")]
        FIELD = 3,

        [LocalizedDisplayName(typeof(EnumRes), "KmlAltitudeType_VALUE")]
        [LocalizedDescription(typeof(EnumRes), "KmlAltitudeType_VALUE_Description")]
        VALUE = 4
    }
}
