/*
 * Names the summary statistics a tool can compute, each labeled through the EnumRes resources
 * rather than the Resources class.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor
{
    [Serializable]
    public enum StatisticsParameters
    {
        /// <summary>
        /// Numbering starts at 1, so default(StatisticsParameters), which is 0, matches no member
        /// and has no display name.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.EnumRes), "StatisticsParameters_MIN")]
        MIN = 1,
        [LocalizedDisplayName(typeof(Properties.EnumRes), "StatisticsParameters_MAX")]
        MAX = 2,
        [LocalizedDisplayName(typeof(Properties.EnumRes), "StatisticsParameters_RANGE")]
        RANGE = 3,
        [LocalizedDisplayName(typeof(Properties.EnumRes), "StatisticsParameters_SUM")]
        SUM = 4,
        [LocalizedDisplayName(typeof(Properties.EnumRes), "StatisticsParameters_MEAN")]
        MEAN = 5,
        [LocalizedDisplayName(typeof(Properties.EnumRes), "StatisticsParameters_STDEV")]
        STDEV = 6,
        [LocalizedDisplayName(typeof(Properties.EnumRes), "StatisticsParameters_COUNT")]
        COUNT = 7
    }
}
