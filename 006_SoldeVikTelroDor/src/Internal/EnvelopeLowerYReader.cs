using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeLowerYReader
    {
        public static double qvq(Envelope envelope) => envelope.YMin;
    }
}
