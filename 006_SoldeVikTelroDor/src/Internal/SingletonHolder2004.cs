using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2004
    {
        public static Envelope2 wyi(Envelope envelope) => envelope.ToEnvelopeData();
    }
}
