using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class RoutePointFeature : GpxPointBase
{
    public static readonly string[] AttributeNames = FeatureHelpers.GetFeatureProperties(GpxFeatureType.RoutePoint).Select(c => c.Name).ToArray();

    public RoutePointFeature(GpxWriteContext context) : base(context) { }

    protected override string ElementName => "rtept";

    public override GpxFeatureType FeatureType => GpxFeatureType.RoutePoint;
}
