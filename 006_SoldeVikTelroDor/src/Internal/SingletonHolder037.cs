namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder037
    {
        public static object GetCount(GroundOverlay overlay) => overlay.DrawOrder;
    }
}
