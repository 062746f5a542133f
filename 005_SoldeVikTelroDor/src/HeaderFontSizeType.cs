/*
 * Two header font sizes with implicit values: Compact is 0 and Standard is 1.
 */
using System;

namespace SoldeVik.TelroDor
{
    #region Enumerations

    ////// Header Font Size
    /// 
	[Serializable]
    public enum HeaderFontSizeType
    {
        Compact,
        Standard
    }

    #endregion
}
