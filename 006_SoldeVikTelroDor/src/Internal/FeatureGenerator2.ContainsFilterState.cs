/*
 * Pairs a polyline and an envelope so their point tests can be passed as delegates. MatchesSource
 * checks a point against the polyline with the false flag; MatchesTarget checks it against the
 * envelope.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class FeatureGenerator2
    {
        internal sealed class ContainsFilterState
        {
            public PolylineGeometry Source;

            public Envelope2 Target;

            internal bool MatchesSource(Point point)
            {
                return SegmentBoundaryCheck.IsInside(point, Source, false);
            }

            internal bool MatchesTarget(Point point)
            {
                return EnvelopeContainmentCheck.Contains(point, Target);
            }
        }
    }
}
