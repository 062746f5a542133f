namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1294
    {
        public static double wsw(CubicBezierCurve curve, Vector2D start, Vector2D end, ref Vector2D nearest, ref Vector2D other) => PolylineAnalyzer.FindMinimumPoint(curve, start, end, ref nearest, ref other);
    }
}
