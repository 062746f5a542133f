/*
 * Picks how an index is written: none, or an ascending or descending count that starts at zero, at
 * one or at a letter. Each member uses one resource key for both description and display name.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// Type of index to use
	/// 
	[Serializable]
	public enum IndexType
    {
        /// <summary>
        /// Only this member has a setting identifier, the shared SoldeVik_NoAction that other enums
        /// also give to their do-nothing member; NO_INDEX is 0 and so the default.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "IndexType_NO_INDEX")]
        [LocalizedDisplayName(typeof(EnumRes), "IndexType_NO_INDEX")]
        [SettingIdentifier("SoldeVik_NoAction")]
        NO_INDEX = 0,

        /// <summary>
        /// From here on, odd values are ascending and even values descending, paired by base:
        /// zero-based is 1 and 2, one-based 3 and 4, letter-based 5 and 6.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "IndexType_ASCENDING_ZERO_BASED")]
        [LocalizedDisplayName(typeof(EnumRes), "IndexType_ASCENDING_ZERO_BASED")]
        ASCENDING_ZERO_BASED = 1,

        [LocalizedDescription(typeof(EnumRes), "IndexType_DESCENDING_ZERO_BASED")]
        [LocalizedDisplayName(typeof(EnumRes), "IndexType_DESCENDING_ZERO_BASED")]
        DESCENDING_ZERO_BASED = 2,

        [LocalizedDescription(typeof(EnumRes), "IndexType_ASCENDING_ONE_BASED")]
        [LocalizedDisplayName(typeof(EnumRes), "IndexType_ASCENDING_ONE_BASED")]
        ASCENDING_ONE_BASED = 3,

        [LocalizedDescription(typeof(EnumRes), "IndexType_DESCENDING_ONE_BASED")]
        [LocalizedDisplayName(typeof(EnumRes), "IndexType_DESCENDING_ONE_BASED")]
        DESCENDING_ONE_BASED = 4,

        [LocalizedDescription(typeof(EnumRes), "IndexType_ASCENDING_LETTER_BASED")]
        [LocalizedDisplayName(typeof(EnumRes), "IndexType_ASCENDING_LETTER_BASED")]
        ASCENDING_LETTER_BASED = 5,

        [LocalizedDescription(typeof(EnumRes), "IndexType_DESCENDING_LETTER_BASED")]
        [LocalizedDisplayName(typeof(EnumRes), "IndexType_DESCENDING_LETTER_BASED")]
        DESCENDING_LETTER_BASED = 6
    }
}
