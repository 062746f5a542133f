namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder038
    {
        public static object GetIndex(GroundOverlay overlay) => overlay.Altitude;
    }
}
