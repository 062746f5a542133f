/*
 * Chooses the time source: none, one field, two fields, or the layer, numbered 0 to 3. Members
 * have resource keys and no setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Time Type
	/// 
	[Serializable]
	public enum KmlTimeType
    {
        /// <summary>
        /// NO_TIME is 0, so it is the value an unset field holds.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "KmlTimeType_NO_TIME_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlTimeType_NO_TIME")]
        NO_TIME = 0,

        [LocalizedDescription(typeof(EnumRes), "KmlTimeType_ONE_TIME_FIELD_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlTimeType_ONE_TIME_FIELD")]
        ONE_TIME_FIELD = 1,

        [LocalizedDescription(typeof(EnumRes), "KmlTimeType_TWO_TIME_FIELDS_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlTimeType_TWO_TIME_FIELDS")]
        TWO_TIME_FIELDS = 2,

        [LocalizedDescription(typeof(EnumRes), "KmlTimeType_TIME_BY_LAYER_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlTimeType_TIME_BY_LAYER")]
        TIME_BY_LAYER = 3
    }
}
