using System;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Envelopes around points (Overlap polylines' search areas).
/// </summary>
internal static class PointEnvelopeExtensions
{
    /// <summary>The square envelope around a point, the distance off each side.</summary>
    public static Envelope CreateEnvelope(this MapPoint point, double distance) =>
        EnvelopeBuilderEx.CreateEnvelope(point.X - distance, point.Y - distance, point.X + distance, point.Y + distance, point.SpatialReference);

    /// <summary>The envelope with its minimum and maximum coordinates in order.</summary>
    public static Envelope Normalize(this Envelope envelope) =>
        EnvelopeBuilderEx.CreateEnvelope(Math.Min(envelope.XMin, envelope.XMax), Math.Min(envelope.YMin, envelope.YMax),
            Math.Max(envelope.XMin, envelope.XMax), Math.Max(envelope.YMin, envelope.YMax), envelope.SpatialReference);
}
