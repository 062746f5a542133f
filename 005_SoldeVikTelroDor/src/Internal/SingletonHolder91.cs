using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns the host's envelope into the engine's.
/// </summary>
internal static class SingletonHolder91
{
    public static Envelope3 fers(Envelope envelope) => envelope?.ToEnvelopeData2D();
    public static Envelope3 FromEnvelope(Envelope envelope) => envelope.ToEnvelopeData2D();
}
