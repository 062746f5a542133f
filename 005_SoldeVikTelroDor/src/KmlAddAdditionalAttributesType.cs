/*
 * Chooses whether additional attributes are added. Adding is value 0 and therefore the default.
 * Members have localized resource keys but no setting identifier, so no stored setting string maps
 * to either choice.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// Add Additional Attributes
	/// 
	[Serializable]
	public enum KmlAddAdditionalAttributesType
    {
        [LocalizedDescription(typeof(EnumRes), "KmlAddAdditionalAttributesType_ADD_ADDITIONAL_ATTRIBUTES")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlAddAdditionalAttributesType_ADD_ADDITIONAL_ATTRIBUTES_Description")]
        ADD_ADDITIONAL_ATTRIBUTES = 0,

        [LocalizedDescription(typeof(EnumRes), "KmlAddAdditionalAttributesType_DONT_ADD_ADDITIONAL_ATTRIBUTES")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlAddAdditionalAttributesType_DONT_ADD_ADDITIONAL_ATTRIBUTES_Description")]
        DONT_ADD_ADDITIONAL_ATTRIBUTES = 1
    }
}
