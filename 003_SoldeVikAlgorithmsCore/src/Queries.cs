/*
 * Enums for query kinds and for point-to-segment relation queries. RelationResultEnum values are
 * single bits, so one result can report several relations, for example 0x0001|0x0008 = 0x0009.
 */
namespace SoldeVik.Algorithms.Core
{
    public enum Query
    {
        DelaunayFindTriangle
    }

    public enum RelationQueryEnum
    {
        QueryAll,
        QuerySegmentSide,
        QueryProjectedPosition
    }

    public enum RelationResultEnum  /* Do not change, values are bits encoded. */
    {
        PointOnSegment = 0x0001,
        PointOnSegmentLeftSide = 0x0002,
        PointOnSegmentRightSide = 0x0004,
        PointProjectsToSegment = 0x0008,
        PointProjectsToSegmentFrom = 0x0010,
        PointProjectsToSegmentTo = 0x0020,
        PointProjectsToSegmentFront = 0x0040,
        PointProjectsToSegmentBack = 0x0080,
        DegenerateSegment = 0x0100
    }
}
