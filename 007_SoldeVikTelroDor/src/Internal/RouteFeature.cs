using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A GPX route with its route points.
/// </summary>
internal sealed class RouteFeature : ElementBase
{
    public RouteFeature(GpxWriteContext context) : base(context) { }

    protected override string ElementName => "route";

    public override GpxFeatureType FeatureType => GpxFeatureType.Route;

    public IList<RoutePointFeature> Points { get; private set; } = new List<RoutePointFeature>();

    /// <summary>Number of route points of the routes before this one; point ids continue from it.</summary>
    public int PointOffset { get; set; }

    public GpxWriteContext PointTemplate { get; set; }

    public GpxWriteContext CreatePointTemplate() => PointTemplate;

    public override XElement ToXml(XNamespace ns = null)
    {
        XElement element = base.ToXml(ns);
        foreach (RoutePointFeature point in Points)
            element.Add(point.ToXml(ns));
        return element;
    }

    public override void ReadXml(XElement element)
    {
        base.ReadXml(element);
        List<XElement> pointElements = element.ElementsNamed("rtept").ToList();
        PointTemplate ??= GpxXml.ParseFeature(pointElements.FirstOrDefault(), GpxFeatureType.RoutePoint);
        Points = pointElements.Select((e, i) =>
        {
            var point = new RoutePointFeature(PointTemplate) { Index = PointOffset + i + 1 };
            point.ReadXml(e);
            return point;
        }).ToList();
    }
}
