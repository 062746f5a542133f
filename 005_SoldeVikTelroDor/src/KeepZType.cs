/*
 * Chooses whether Z values are kept, with each member tagged by two EnumRes keys. KEEP_Z is 0 and
 * thus the default, and neither member has a setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// Type of Keep Z Enum
	/// 
	[Serializable]
	public enum KeepZType
    {
        [LocalizedDescription(typeof(EnumRes), "KeepZType_KEEP_Z")]
        [LocalizedDisplayName(typeof(EnumRes), "KeepZType_KEEP_Z_Description")]
        KEEP_Z = 0,

        [LocalizedDescription(typeof(EnumRes), "KeepZType_DONT_KEEP_Z")]
        [LocalizedDisplayName(typeof(EnumRes), "KeepZType_DONT_KEEP_Z_Description")]
        DONT_KEEP_Z = 1
    }
}
