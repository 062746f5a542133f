using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeX
    {
        public static double GetWidth(Envelope envelope) => envelope.Width;
    }
}
