using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeY
    {
        public static double GetHeight(Envelope envelope) => envelope.Height;
    }
}
