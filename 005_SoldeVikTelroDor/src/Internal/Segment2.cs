/*
 * A segment of a part of the part's plain geometries: a straight line or a circular arc.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal abstract class Segment2
    {
        public MapPoint2 StartPoint { get; set; }

        public MapPoint2 EndPoint { get; set; }
    }
}
