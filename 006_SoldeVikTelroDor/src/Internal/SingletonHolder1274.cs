namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1274
    {
        public static int wss(CubicBezierCurve curve) => curve.GetDegree();
    }
}
