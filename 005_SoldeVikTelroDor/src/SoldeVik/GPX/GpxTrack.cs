/*
 * Represents a GPX track, read from and written to a "trk" element, with its points grouped into
 * segments. Serialize appends segment elements after the base element's content. Deserialize
 * builds segments in document order. Segments are numbered from 1, point IDs run on from one
 * segment to the next, and one reader is shared among segments. All segment points are then
 * flattened into Vertices.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.GPX
{
    /// <summary>
    /// GPX track class
    /// </summary>
    public sealed class GpxTrack : GpxLine, IGpxTrack
    {
        internal const string Tag = "trk";
        
        protected override string ElementTag => Tag;
        
        /// <summary>
        /// GpxType of feature: Track
        /// </summary>
        public override GpxFeatureType FeatureType => GpxFeatureType.Track;

        /// <summary>
        /// Segments of track
        /// </summary>
        public IList<IGpxTrackSegment> Segments { get; set; }

        /// <summary>
        /// Initialize an empty <see cref="GpxTrack"/> instance. 
        /// </summary>
        public GpxTrack()
        {
        }

        internal GpxTrack(IGpxReader gpxReader)
            : base(gpxReader)
        {
        }

        public override XElement Serialize(XNamespace ns = null)
        {
            var element = base.Serialize(ns);
            var segments = Segments;
            // With no segments, only the base element content is written.
            if (segments == null)
                return element;
            foreach (var segment in segments.OfType<IXmlSerializable>())
                element.Add(segment.Serialize(ns));
            return element;
        }

        public override void Deserialize(XElement element)
        {
            if (element == null)
                return;
            // An element with another tag is ignored, leaving this track unchanged.
            if (!element.Is(ElementTag))
                return;

            base.Deserialize(element);

            // Worked example: InitialPointID 0 and segments of 3 and 2 points. The first segment
            // numbers its points 1 to 3, then trackId becomes 3, so the second segment gives 4 to
            // 5. This works because ToList runs the Select in order.
            int trackId = InitialPointID;

            Segments = element.GetMany(GpxTrackSegment.Tag)
                .Select((a, b) => {
                    var s = new GpxTrackSegment {
                        ID = b + 1,
                        TrackID = ID,
                        InitialPointID = trackId,
                        gpxReader = gpxReader
                    };
                    s.Deserialize(a);
                    trackId += s.Points.Count;
                    // The first segment without a reader builds one, and the track keeps it for
                    // every later segment.
                    if (gpxReader == null)
                        gpxReader = s.gpxReader;
                    return s;
                })
                .ToList<IGpxTrackSegment>();

            // Replaces Vertices with all segment points in segment order.
            Vertices = Segments.SelectMany(x => x.Points).ToList();
        }

        internal IGpxReader gpxReader { get; set; }
    }
}
