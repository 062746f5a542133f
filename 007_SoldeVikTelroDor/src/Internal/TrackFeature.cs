using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A GPX track with its segments of track points.
/// </summary>
internal sealed class TrackFeature : ElementBase
{
    public TrackFeature(GpxWriteContext context) : base(context) { }

    protected override string ElementName => "track";

    public override GpxFeatureType FeatureType => GpxFeatureType.Track;

    public IList<TrackSegment> Segments { get; private set; } = new List<TrackSegment>();

    /// <summary>Number of track points of the tracks before this one; point ids continue from it.</summary>
    public int PointOffset { get; set; }

    public GpxWriteContext SegmentTemplate { get; set; }

    public GpxWriteContext CreateSegmentTemplate() => SegmentTemplate;

    public override XElement ToXml(XNamespace ns = null)
    {
        XElement element = base.ToXml(ns);
        foreach (TrackSegment segment in Segments)
            {
            XElement segmentElement = GpxXml.CreateElementInNamespace(ns, "trkseg");
            segmentElement.Add(segment.Points.Select(p => p.ToXml(ns)));
            element.Add(segmentElement);
        }
        return element;
    }

    public override void ReadXml(XElement element)
    {
        base.ReadXml(element);
        List<XElement> segmentElements = element.ElementsNamed("trkseg").ToList();
        SegmentTemplate ??= GpxXml.ParseFeature(segmentElements.SelectMany(s => s.ElementsNamed("trkpt")).FirstOrDefault(), GpxFeatureType.TrackPoint);
        int id = PointOffset;
        Segments = segmentElements.Select(s =>
        {
            var segment = new TrackSegment();
            foreach (XElement e in s.ElementsNamed("trkpt"))
            {
                var point = new TrackPointFeature(SegmentTemplate) { Index = ++id };
                point.ReadXml(e);
                segment.Points.Add(point);
            }
            return segment;
        }).ToList();
    }
}
