/*
 * Chooses how labels are set: none, by field, or by layer, numbered 0 to 2. Members have resource
 * keys and no setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Label By Type
	/// 
	[Serializable]
	public enum KmlLabelByType
    {
        /// <summary>
        /// DONT_LABEL is 0, so it is the value an unset field holds.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "KmlLabelByType_DONT_LABEL_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlLabelByType_DONT_LABEL")]
        DONT_LABEL = 0,

        [LocalizedDescription(typeof(EnumRes), "KmlLabelByType_LABEL_BY_FIELD_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlLabelByType_LABEL_BY_FIELD")]
        LABEL_BY_FIELD = 1,

        [LocalizedDescription(typeof(EnumRes), "KmlLabelByType_LABEL_BY_LAYER_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlLabelByType_LABEL_BY_LAYER")]
        LABEL_BY_LAYER = 2
    }
}
