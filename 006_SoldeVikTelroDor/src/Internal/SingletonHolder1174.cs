namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1174
    {
        public static Vector2D[] GetControlPoints(CubicBezierCurve curve) => curve.GetControlPoints();
    }
}
