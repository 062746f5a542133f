/*
 * Reads and writes GPX tracks and holds the per-type context that parsed features share. GpxTrack
 * turns each trkseg child into a GpxTrackSegment, which in turn builds GpxTrackPoint objects.
 * Point ids run on across segments through a counter that starts at the track's PointOffset. The
 * track hands its context to each segment, and when it has none it adopts the one a segment built.
 * Writing goes the other way, each object emitting its own element and appending its children in
 * list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GpxTrack : GalleryItem2, IPartListHolder
    {
        internal const string Tag = "trk";

        private System.Collections.Generic.IList<IPart> trackSegments;
        private GpxContext context;
        
        public GpxTrack(GpxContext parent) :
                base(parent)
        {
        }
        
        protected override string ElementTag
        {
            get
            {
                return "trk";
            }
        }
        
        public override GpxFeatureType FeatureType
        {
            get
            {
                return GpxFeatureType.Track;
            }
        }
        
        System.Collections.Generic.IList<IPart> IPartListHolder.Parts => TrackSegments;

        public System.Collections.Generic.IList<IPart> TrackSegments
        {
            get
            {
                return this.trackSegments;
            }
            set
            {
                this.trackSegments = value;
            }
        }
        
        /// <summary>
        /// The base element comes first, then one child per segment that implements
        /// IXmlSerializable2. A null TrackSegments writes no segments.
        /// </summary>
        public override System.Xml.Linq.XElement ToXml(System.Xml.Linq.XNamespace parentNamespace = null)
        {
            System.Xml.Linq.XElement element = base.ToXml(parentNamespace);
 if (TrackSegments != null) {
    
                using (System.Collections.Generic.IEnumerator<IXmlSerializable2> en = TrackSegments.OfType<IXmlSerializable2>().GetEnumerator())
                {
 while (en.MoveNext()) {
              IXmlSerializable2 item = en.Current; element.Add(item.ToXml(parentNamespace));
    }
                }
 } return element; }
        
        public override void FromXml(System.Xml.Linq.XElement source)
        {
            if (source == null) return; if(!XmlAttributePresence.HasName(source, ElementTag)) return; 
    
            base.FromXml(source);
            // The lambda below captures nextId and advances it after each segment, so ids stay
            // consecutive across segments. ToList forces the segments to be read in document
            // order, which the running count depends on.
            int nextId = PointOffset;
 System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> trksegs = ElementSelector.SelectElements(source, "trkseg");
    // Segment n gets StartIndex n+1, which its points copy as SegmentId, and EndIndex holds the
    // track's SourceId for the points' SourceId. With PointOffset 10 and segments of 3 and 2
    // points, the first gets Offset 10 and ids 11 to 13, and the second gets Offset 13 and ids 14
    // and 15. When the track had no context, it takes the one the first segment built and passes
    // it to later segments.
    TrackSegments = trksegs.Select((o, n) => { GpxTrackSegment segment = new GpxTrackSegment(); segment.StartIndex = n + 1; segment.EndIndex = SourceId; segment.Offset = nextId; segment.Context = Context; segment.FromXml(o); nextId += segment.TrackPoints.Count; if (Context == null) Context = segment.Context; return segment; }).ToList<IPart>();
}
        
        // The id of the point before the track's first point (GpxDocument counts the points of the tracks read before it).
        internal int PointOffset { get; set; }

        internal GpxContext Context
        {
            get
            {
                return this.context;
            }
            set
            {
                this.context = value;
            }
        }
    }
    
    internal sealed class GpxTrackPoint : GpxPointBase
    {
        // The number of the track segment the point belongs to.
        public int SegmentId { get; set; }

        internal const string Tag = "trkpt";
        private int latitude2;
        private int longitude2;
        
        public GpxTrackPoint(GpxContext parent) :
                base(parent)
        {
        }
        
        protected override string ElementTag
        {
            get
            {
                return "trkpt";
            }
        }
        
        public override GpxFeatureType FeatureType
        {
            get
            {
                return GpxFeatureType.TrackPoint;
            }
        }
        
        /// <summary>
        /// Returns a new array on each call, Latitude2 then Longitude2, and the setter reads the
        /// same order.
        /// </summary>
        public override object[] Metadata
        {
            get
            {
                return new object[] {
                        this.Latitude2,
                        this.Longitude2};
            
            }
            set
            {
    // Both values are applied only when the array length matches the field name count from
    // BasicFieldSource. Each value is converted in its own try block, so a null or unconvertible
    // latitude still lets the longitude be set, and the other way round.
    if (!(value == null) && value.Length == BasicFieldSource.GetFieldNames(this).Length)
    {
        
                try
                {
                    if (!(value[0] == null))
                        this.Latitude2 = Convert.ToInt32(value[0]);
                }
                catch {}
                try
                {
                    if (!(value[1] == null))
                        this.Longitude2 = Convert.ToInt32(value[1]);
                }
                catch {}
    }
    }
        }	public int Latitude2
        {
            get
            {
                return this.latitude2;
            }
            set
            {
                this.latitude2 = value;
            }
        }	public int Longitude2
        {
            get
            {
                return this.longitude2;
            }
            set
            {
                this.longitude2 = value;
            }
        }

        /// <summary>
        /// Two entries, one per Metadata value.
        /// </summary>
        public static string[] ServiceFieldNames = new string[] { "", "" };
    }

    /// <summary>
    /// Holds the points of one trkseg. StartIndex, EndIndex, Offset and Context feed the ids and
    /// context of the points, so the caller sets them before FromXml.
    /// </summary>
    internal sealed class GpxTrackSegment : IPart, IXmlSerializable2
    {
        internal const string Tag = "trkseg";

        private int startIndex;
        
        private int endIndex;
        
        private System.Collections.Generic.IList<IPoint2D> trackPoints;

        private GpxContext context;

        private int offset;
        
        public int StartIndex
        {
            get
            {
                return this.startIndex;
            }
            set
            {
                this.startIndex = value;
            }
        }
        
        public int EndIndex
        {
            get
            {
                return this.endIndex;
            }
            set
            {
                this.endIndex = value;
            }
        }
    
        System.Collections.Generic.IList<IPoint2D> IPart.Points => TrackPoints;

        public System.Collections.Generic.IList<IPoint2D> TrackPoints
        {
            get
            {
                return this.trackPoints;
            }
            set
            {
                this.trackPoints = value;
            }
        }
        
        public System.Xml.Linq.XElement ToXml(System.Xml.Linq.XNamespace parentNamespace = null)
        {
            // Builds a bare trkseg element instead of calling a base class, and parentNamespace is
            // passed only to the points.
            System.Xml.Linq.XElement element = ElementCreator.Create("trkseg");
 if (TrackPoints != null) {
    
                using (System.Collections.Generic.IEnumerator<IXmlSerializable2> en = TrackPoints.OfType<IXmlSerializable2>().GetEnumerator())
                {
 while (en.MoveNext()) {
              IXmlSerializable2 item = en.Current; element.Add(item.ToXml(parentNamespace));
    }
                }
 } return element; }
        
        public void FromXml(System.Xml.Linq.XElement source)
        {
 if (source == null) return; if(!XmlAttributePresence.HasName(source, "trkpt")) return; 
            System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> trkpt = ElementSelector.SelectElements(source, "trkpt");
 // Without a context, one is built from the first trkpt element and shared by all points of the
 // segment.
 if (Context==null)
    Context = GpxContextBuilder.FromElement(trkpt.FirstOrDefault(), GpxFeatureType.TrackPoint);
    // Point n gets id Offset+n+1, so Offset 13 gives 14, 15 and so on. The first point's
    // description attribute receives the largest id, and the list is copied into an
    // IList<IPoint2D>.
    System.Collections.Generic.List<GpxTrackPoint> wpts = trkpt.Select((o, n) => { GpxTrackPoint wp = new GpxTrackPoint(Context); wp.Position = Offset+n+1; wp.SegmentId = StartIndex; wp.SourceId = EndIndex; wp.FromXml(o); return wp; }).ToList(); GpxTrackPoint first = wpts.FirstOrDefault(); if (first!= null) { string description = GpxFeatureBase.GpxFeatureNames.Description; first.SetAttributeValue(description, wpts.Max(o => o.Position)); }	TrackPoints = wpts.ToList<IPoint2D>();
}
        
        internal GpxContext Context
        {
            get
            {
                return this.context;
            }
            set
            {
                this.context = value;
            }
        }

        /// <summary>
        /// The id of the point before this segment's first point, which GpxTrack sets from its
        /// running count of points read so far.
        /// </summary>
        public int Offset
        {
            get
            {
                return this.offset;
            }
            set
            {
                this.offset = value;
            }
        }
    }
    
    internal sealed class GpxWayPoint : GpxPointBase
    {
        internal const string Tag = "wpt";
        
        public GpxWayPoint(GpxContext parent) :
                base(parent)
        {
        }
        
        protected override string ElementTag
        {
            get
            {
                return "wpt";
            }
        }
        
        public override GpxFeatureType FeatureType
        {
            get
            {
                return GpxFeatureType.WayPoint;
            }
        }
    }
    
    /// <summary>
    /// Describes the attributes of one feature type. One instance is handed to every point built
    /// while reading a route or segment.
    /// </summary>
    internal sealed class GpxContext
    {	
        // The GPX feature type whose features the context describes.
        public GpxFeatureType DataType { get; set; }

        private AttributeDescriptor[] schemas;
        
        private LayerInfo[] mainAttributes;

        private LayerInfo[] metadataAttributes;

        private LayerInfo[] linkAttributes;
        
        public AttributeDescriptor[] Schemas
        {
            get
            {
                return this.schemas;
            }
            set
            {
            	this.schemas = value;
            }
        }
        
        public LayerInfo[] MainAttributes
        {
            get
            {
                return this.mainAttributes;
            }
            set
            {
                this.mainAttributes = value;
            }
        }
        
        public LayerInfo[] MetadataAttributes
        {
            get
            {
                return this.metadataAttributes;
            }
            set
            {
                this.metadataAttributes = value;
            }
        }
        
        public LayerInfo[] LinkAttributes
        {
            get
            {
                return this.linkAttributes;
            }
            set
            {
                this.linkAttributes = value;
            }
        }
        
        public ExtensionItemBase[] Extensions
        {
            get
            {
                return this.extensions;
            }
            set
            {
                this.extensions = value;
            }
        }
        
        /// <summary>
        /// Starts as an empty array, unlike the other arrays here, which stay null until set.
        /// </summary>
        private ExtensionItemBase[] extensions = new ExtensionItemBase[0];
    }
}
