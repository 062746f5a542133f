namespace SoldeVik.TelroDor.Internal;

internal sealed class WaypointFeature : GpxPointBase
{
    public WaypointFeature(GpxWriteContext context) : base(context) { }

    protected override string ElementName => "waypoint";

    public override GpxFeatureType FeatureType => GpxFeatureType.WayPoint;
}
