/*
 * Numbers table kinds 0 to 4, so default(GxTableType) is GxUnsupportedTableType.
 */
using System;

namespace SoldeVik.TelroDor
{
	#region Enums

	////// What type of GxTable
	/// 
	[Serializable]
	public enum GxTableType
    {
        GxUnsupportedTableType = 0,
        GxShapefileTableType = 1,
        GxPGDBTableType = 2,
        GxFGDBTableType = 3,
        GxSDETableType = 4
    }

    #endregion
}
