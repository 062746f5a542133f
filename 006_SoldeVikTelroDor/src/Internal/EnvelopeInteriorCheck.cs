namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeInteriorCheck
    {
        public static bool IsInterior(Point point, Envelope2 extent) => point.IsStrictlyInside(extent);
    }
}
