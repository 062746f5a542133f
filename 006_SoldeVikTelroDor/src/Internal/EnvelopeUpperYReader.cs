using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeUpperYReader
    {
        public static double rdq(Envelope envelope) => envelope.YMax;
    }
}
