namespace SoldeVik.TelroDor.Internal
{
    internal static class ItemSignReader
    {
        public static GeometryExtensions4.Orientation yha(Part[] ring) => ring.GetRingOrientation();
    }
}
