/*
 * Names two fixed parameters, NAME (0) and DESCRIPTION (1). Each is tagged with two EnumRes
 * resource keys and has no setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Fixed Parameters Type
	/// 
	[Serializable]
	public enum KmlFixedParameterType
    {
        [LocalizedDescription(typeof(EnumRes), "KmlFixedParameterType_NAME")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlFixedParameterType_NAME_Description")]
        NAME = 0,

        [LocalizedDescription(typeof(EnumRes), "KmlFixedParameterType_DESCRIPTION")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlFixedParameterType_DESCRIPTION_Description")]
        DESCRIPTION = 1,
    }
}
