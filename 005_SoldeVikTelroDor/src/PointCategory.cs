/*
 * Eight serializable choices, each with a localized display name and description from EnumRes.
 * Numbering starts at 1 rather than 0, so the members run from ALL = 1 to INTERSECTION = 8.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum PointCategory
    {
        /// <summary>
        /// ALL = 1 leaves 0 unnamed. The default value of this type, and a zero read back from
        /// storage, match no member and do not equal ALL.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "PointCategory_ALL")]
        [LocalizedDescription(typeof(EnumRes), "PointCategory_ALL_Description")]
        ALL = 1,
        [LocalizedDisplayName(typeof(EnumRes), "PointCategory_START")]
        [LocalizedDescription(typeof(EnumRes), "PointCategory_START_Description")]
        START,
        [LocalizedDisplayName(typeof(EnumRes), "PointCategory_END")]
        [LocalizedDescription(typeof(EnumRes), "PointCategory_END_Description")]
        END,
        [LocalizedDisplayName(typeof(EnumRes), "PointCategory_BOTH_ENDS")]
        [LocalizedDescription(typeof(EnumRes), "PointCategory_BOTH_ENDS_Description")]
        BOTH_ENDS,
        [LocalizedDisplayName(typeof(EnumRes), "PointCategory_EQUIDISTANT_NUMBER")]
        [LocalizedDescription(typeof(EnumRes), "PointCategory_EQUIDISTANT_NUMBER_Description")]
        EQUIDISTANT_NUMBER,
        [LocalizedDisplayName(typeof(EnumRes), "PointCategory_EQUIDISTANT_INTERVAL")]
        [LocalizedDescription(typeof(EnumRes), "PointCategory_EQUIDISTANT_INTERVAL_Description")]
        EQUIDISTANT_INTERVAL,
        [LocalizedDisplayName(typeof(EnumRes), "PointCategory_CENTER")]
        [LocalizedDescription(typeof(EnumRes), "PointCategory_CENTER_Description")]
        CENTER,
        /// <summary>
        /// INTERSECTION is 8, counting START 2, END 3, BOTH_ENDS 4, EQUIDISTANT_NUMBER 5,
        /// EQUIDISTANT_INTERVAL 6 and CENTER 7.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "PointCategory_INTERSECTION")]
        [LocalizedDescription(typeof(EnumRes), "PointCategory_INTERSECTION_Description")]
        INTERSECTION
    }
}
