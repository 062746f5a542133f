/*
 * Two serializable choices, START_TO_END (0) and END_TO_START (1), with a localized name and
 * description from EnumRes. START_TO_END, being 0, is what an unassigned field holds.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum PointDirection
    {
        [LocalizedDisplayName(typeof(EnumRes), "PointDirection_START_TO_END")]
        [LocalizedDescription(typeof(EnumRes), "PointDirection_START_TO_END_Description")]
        START_TO_END,
        [LocalizedDisplayName(typeof(EnumRes), "PointDirection_END_TO_START")]
        [LocalizedDescription(typeof(EnumRes), "PointDirection_END_TO_START_Description")]
        END_TO_START
    }
}
