namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1604
    {
        public static bool IsFullCircle(ArcSegmentGeometry arc) => !arc.IsZeroSweep() && !arc.IsMinorArc() && arc.GetStartPoint() == arc.GetEndPoint();
    }
}
