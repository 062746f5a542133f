/*
 * Chooses whether points are kept or dropped. KEEP is 0 and so the default, and neither member has
 * a setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// Option to Keep Points
	/// 
	[Serializable]
	public enum KeepPointsOption
    {
        [LocalizedDescription(typeof(EnumRes), "KeepPointsOption_KEEP_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KeepPointsOption_KEEP")]
        KEEP = 0,

        [LocalizedDescription(typeof(EnumRes), "KeepPointsOption_DROP_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KeepPointsOption_DROP")]
        DROP = 1
    }
}
