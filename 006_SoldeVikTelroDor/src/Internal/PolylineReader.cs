namespace SoldeVik.TelroDor.Internal
{
    internal static class PolylineReader
    {
        public static Envelope2 GetExtent(CurveSettings settings) => settings.Source;
    }
}
