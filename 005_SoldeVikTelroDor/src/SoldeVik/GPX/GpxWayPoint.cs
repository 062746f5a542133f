namespace SoldeVik.GPX
{
    public class GpxWayPoint : GpxPoint
    {
        internal const string Tag = "wpt";

        protected override string ElementTag => Tag;

        /// <summary>
        /// Type of feature: Waypoint (wpt)
        /// </summary>
        public override GpxFeatureType FeatureType => GpxFeatureType.WayPoint;

        /// <summary>
        /// Initialize an empty <see cref="GpxWayPoint"/> instance. 
        /// </summary>
        public GpxWayPoint()
        {
        }

        internal GpxWayPoint(IGpxReader gpxReader)
            : base(gpxReader)
        {
        }
        
    }
}
