namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeInteriorCheck
    {
        // Strictly inside the envelope, not on its edge.
        public static bool IsInterior(Point point, Envelope2 extent) => point.X > extent.MinX && point.X < extent.MaxX && point.Y > extent.MinY && point.Y < extent.MaxY;
    }
}
