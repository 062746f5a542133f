/*
 * Segment end extension choices, numbered 0 to 3 in declaration order.
 */
namespace SoldeVik.Algorithms.Core
{
    public enum XtSegmentExtension
    {
        NoExtension,
        ExtendAtFrom,
        ExtendAtTo,
        ExtendAtBothEnds
    }
}
