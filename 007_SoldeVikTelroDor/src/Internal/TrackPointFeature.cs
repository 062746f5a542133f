using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class TrackPointFeature : GpxPointBase
{
    public static readonly string[] AttributeNames = FeatureHelpers.GetFeatureProperties(GpxFeatureType.TrackPoint).Select(c => c.Name).ToArray();

    public TrackPointFeature(GpxWriteContext context) : base(context) { }

    protected override string ElementName => "trkpt";

    public override GpxFeatureType FeatureType => GpxFeatureType.TrackPoint;
}
