using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder91
{
    public static Envelope3 fers(Envelope envelope) => envelope.ToEnvelopeData2D();
}
