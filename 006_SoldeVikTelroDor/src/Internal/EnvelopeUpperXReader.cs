using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeUpperXReader
    {
        public static double rdu(Envelope envelope) => envelope.XMax;
    }
}
