/*
 * Chooses whether output is kept whole or split by folders. DONT_SPLIT is 0 and so the default,
 * and neither member has a setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Split Output Type
	/// 
	[Serializable]
	public enum KmlSplitOutputType
    {
        [LocalizedDisplayName(typeof(EnumRes), "KmlSplitOutputType_DONT_SPLIT")]
        [LocalizedDescription(typeof(EnumRes), "KmlSplitOutputType_DONT_SPLIT_Description")]
        DONT_SPLIT = 0,

        [LocalizedDisplayName(typeof(EnumRes), "KmlSplitOutputType_SPLIT_BY_FOLDERS")]
        [LocalizedDescription(typeof(EnumRes), "KmlSplitOutputType_SPLIT_BY_FOLDERS_Description")]
        SPLIT_BY_FOLDERS = 1,
    }
}
