namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeContainmentCheck
    {
        public static bool Contains(Point point, Envelope2 extent) => point.IsInsideEnvelope(extent);
    }
}
