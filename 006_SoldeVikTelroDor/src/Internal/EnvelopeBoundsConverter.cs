using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeBoundsConverter
    {
        public static double qvo(Envelope envelope) => envelope.XMin;
    }
}
