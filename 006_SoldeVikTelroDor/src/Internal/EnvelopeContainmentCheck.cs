namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeContainmentCheck
    {
        // Inside the envelope or on its edge.
        public static bool Contains(Point point, Envelope2 extent) => point.X >= extent.MinX && point.X <= extent.MaxX && point.Y >= extent.MinY && point.Y <= extent.MaxY;
    }
}
