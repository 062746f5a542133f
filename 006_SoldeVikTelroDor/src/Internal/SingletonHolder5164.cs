namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5164
    {
        public static PolylineGeometry xwq(GeometryBlockSource source) => source.ReadGeometry();
    }
}
