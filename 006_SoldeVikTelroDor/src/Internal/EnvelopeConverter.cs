using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeConverter
    {
        public static EnvelopeBounds rmk(Envelope envelope) => new EnvelopeBounds(envelope);
    }
}
