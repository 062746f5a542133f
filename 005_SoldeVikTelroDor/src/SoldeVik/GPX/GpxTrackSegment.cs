/*
 * Represents one GPX "trkseg" segment, written with no attributes and read by turning each point
 * element into a GpxTrackPoint. Deserialize copies ID, TrackID, InitialPointID and gpxReader into
 * every point. The owner must set these first, as GpxTrack does.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.GPX
{
    public sealed class GpxTrackSegment : IXmlSerializable, IGpxTrackSegment
    {
        internal const string Tag = "trkseg";

        public int ID { get; set; }
        public int TrackID { get; set; }

        public IList<IGpxPoint> Points { get; set; }

        public int InitialPointID { get; set; }

        public XElement Serialize(XNamespace ns = null)
        {
            var element = new XElement(Tag);
            // no attributes
            if (Points == null)
                return element;
            foreach (var point in Points.OfType<IXmlSerializable>())
                element.Add(point.Serialize(ns));
            return element;
        }

        public void Deserialize(XElement element)
        {
            if (element == null)
                return;
            // A null or wrongly tagged element leaves Points unchanged.
            if (!element.Is(Tag))
                return;
            var pt_elements = element.GetMany(GpxTrackPoint.Tag);
            if (gpxReader == null)
                gpxReader = GpxReader.FromElement(pt_elements.FirstOrDefault(), GpxFeatureType.TrackPoint);
            Points = pt_elements.Select((x, i) => {
                var point = new GpxTrackPoint(gpxReader);
                // Point IDs start just after InitialPointID. For example, 3 with two points gives
                // IDs 4 and 5.
                point.ID = InitialPointID + i + 1;
                point.SegmentID = ID;
                point.TrackID = TrackID;
                point.Deserialize(x);
                return point;
            }).ToList<IGpxPoint>();
        }

        internal IGpxReader gpxReader { get; set; }
    }
}
