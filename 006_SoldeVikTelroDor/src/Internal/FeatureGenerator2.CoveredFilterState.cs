/*
 * Pairs the two shapes for the cover test. MatchesSource asks whether a point is inside the
 * polyline and MatchesTarget whether it lies within the envelope; each is used as an Any or All
 * delegate.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class FeatureGenerator2
    {
        internal sealed class CoveredFilterState
        {
            public Envelope2 Target;

            public PolylineGeometry Source;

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
