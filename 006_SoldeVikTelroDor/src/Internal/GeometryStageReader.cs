namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryStageReader
    {
        public static Stage GetStage(NativeGeometry geometry) => geometry.ShapeType;
    }
}
