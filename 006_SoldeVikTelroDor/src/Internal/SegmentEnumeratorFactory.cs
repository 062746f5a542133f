namespace SoldeVik.TelroDor.Internal
{
    internal static class SegmentEnumeratorFactory
    {
        public static FeatureGenerator2.SegmentFeatureEnumerator Create(int state) => new FeatureGenerator2.SegmentFeatureEnumerator(state);
    }
}
