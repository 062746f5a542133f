/*
 * Chooses between two ways of indexing groups. Each member uses one resource key for both its
 * description and its display name, and neither has a setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// Type of groups indexes for Distinct Table
	/// 
	[Serializable]
	public enum GroupingIndexType
    {
        /// <summary>
        /// Value 0, so DISTINCTS_AND_OTHERS is the default.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "GroupingIndexType_DISTINCTS_AND_OTHERS")]
        [LocalizedDisplayName(typeof(EnumRes), "GroupingIndexType_DISTINCTS_AND_OTHERS")]
        DISTINCTS_AND_OTHERS = 0,

        [LocalizedDescription(typeof(EnumRes), "GroupingIndexType_GROUPS_INDEXES")]
        [LocalizedDisplayName(typeof(EnumRes), "GroupingIndexType_GROUPS_INDEXES")]
        GROUPS_INDEXES = 1
    }
}
