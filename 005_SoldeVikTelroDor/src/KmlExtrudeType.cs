/*
 * Chooses whether to extrude. EXTRUDE is 0 and so the default, and each member reuses one resource
 * key for both description and name.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Extrude Type
	/// 
	[Serializable]
	public enum KmlExtrudeType
    {
        [LocalizedDescription(typeof(EnumRes), "KmlExtrudeType_EXTRUDE")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlExtrudeType_EXTRUDE")]
        EXTRUDE = 0,

        [LocalizedDescription(typeof(EnumRes), "KmlExtrudeType_DONT_EXTRUDE")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlExtrudeType_DONT_EXTRUDE")]
        DONT_EXTRUDE = 1
    }
}
