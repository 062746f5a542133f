/*
 * Gives three levels of topological error handling: no check, flagging or resolving. Each level
 * carries resource keys and a setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// How to handle topological errors
	/// 
	[Serializable]
	public enum HandlingTopologicalErrors
    {
        /// <summary>
        /// NO_CHECK shares the identifier SoldeVik_NoAction with IndexType.NO_INDEX and
        /// KernelFunctionType.NONE, so that identifier alone does not tell which enum a setting
        /// belongs to.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "HandlingTopologicalErrors_NO_CHECK_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "HandlingTopologicalErrors_NO_CHECK")]
        [SettingIdentifier("SoldeVik_NoAction")]
        NO_CHECK = 0,

        [LocalizedDescription(typeof(EnumRes), "HandlingTopologicalErrors_FLAG_ERRORS_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "HandlingTopologicalErrors_FLAG_ERRORS")]
        [SettingIdentifier("SoldeVik_TopoErrors_Flag")]
        FLAG_ERRORS = 1,

        [LocalizedDescription(typeof(EnumRes), "HandlingTopologicalErrors_RESOLVE_ERRORS_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "HandlingTopologicalErrors_RESOLVE_ERRORS")]
        [SettingIdentifier("SoldeVik_TopoErrors_Resolve")]
        RESOLVE_ERRORS = 2
    }
}
