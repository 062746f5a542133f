using System;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeSizeCalculator
    {
        public static double nra(Envelope envelope) => Math.Max(envelope.Width, envelope.Height);
    }
}
