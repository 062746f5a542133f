using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4054
    {
        public static Envelope xoc(EnvelopeOptions options) => options.Envelope;
    }
}
