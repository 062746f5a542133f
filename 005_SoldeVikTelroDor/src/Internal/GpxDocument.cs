namespace SoldeVik.TelroDor.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using SoldeVik.GPX;

    /// <summary>
    /// Read and write GPX format
    /// </summary>
    internal sealed class GpxDocument : IGpxSource, IXmlSerializable2
    {
        internal const string Tag = "gpx";

        /// <summary>
        /// Header name read from a root attribute in FromXml; it is also what ReadMetadata tests to
        /// choose how metadata is read.
        /// </summary>
        private string name;
        private string description;
        private Metadata metadata;
        /// <summary>
        /// The three feature lists stay null until FromXml assigns them or AddFeature creates them
        /// on first use, so every reader here checks for null.
        /// </summary>
        private IList<GpxWayPoint> waypoints;
        private IList<GpxRoute> routes;
        private IList<GpxTrack> tracks;

        #region Header

        /// <summary>
        /// File header information: 
        /// Name
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// File header information: 
        /// Description
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// File header information: 
        /// Name taken from the metadata
        /// </summary>
        public string Text => this.Metadata == null ? null : this.Metadata.Name;

        #endregion

        #region IGpxSource

        /// <summary>
        /// The file the document was read from (none for a new document).
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Uses the file name without its folder or extension when a path is set, and falls back to
        /// the header Name for a document that was not read from a file.
        /// </summary>
        public string LayerName => string.IsNullOrEmpty(FilePath) ? Name : System.IO.Path.GetFileNameWithoutExtension(FilePath);

        /// <summary>
        /// Gets the feature types.
        /// </summary>
        /// <value>The feature types.</value>
        public IEnumerable<GpxFeatureType> GetFeatureTypes()
        {
            // Reports only the types whose list exists and is not empty; a route list yields
            // RoutePoint before Route, and a track list yields TrackPoint before Track.
            if (this.Waypoints != null && this.Waypoints.Count > 0)
            {
                yield return GpxFeatureType.WayPoint;
            }
            if (this.Routes != null &&
                this.Routes.Count > 0)
            {
                yield return GpxFeatureType.RoutePoint;
                yield return GpxFeatureType.Route;
            }
            if (this.Tracks != null &&
                this.Tracks.Count > 0)
            {
                yield return GpxFeatureType.TrackPoint;
                yield return GpxFeatureType.Track;
            }
        }

        /// <summary>
        /// Gets the FeatureClass fields.
        /// </summary>
        public IEnumerable<AttributeDescriptor> GetFields(GpxFeatureType ftype, bool commonOnly)
        {
            var fields = new List<AttributeDescriptor>();

            // Only the first record of the type decides the field set, so features of one type are
            // taken to share their fields; with no records the result is an empty list.
            var items = this.GetRecords(ftype).FirstOrDefault();

            if (items != null)
            {
                fields.AddRange(items.BasicFields);
                if (!commonOnly)
                {
                    fields.AddRange(items.ExtendedFields);
                }
            }

            return fields;
        }

        /// <summary>
        /// Gets the records of the feature type.
        /// </summary>
        public IEnumerable<IGpxFeatureRecord> GetRecords(GpxFeatureType ftype)
        {
            switch (ftype)
            {
                case GpxFeatureType.WayPoint:
                    return this.Waypoints;
                case GpxFeatureType.Route:
                    return this.Routes;
                case GpxFeatureType.RoutePoint:
                    // Route points are flattened across all routes in list order and cast to
                    // records.
                    return this.Routes.SelectMany(d => d.RoutePoints).Cast<IGpxFeatureRecord>();
                case GpxFeatureType.Track:
                    return this.Tracks;
                case GpxFeatureType.TrackPoint:
                    // Track points are flattened through every segment of every track in order, so
                    // each point of the track list appears once.
                    return this.Tracks.SelectMany(g => g.TrackSegments).SelectMany(k => k.Points).Cast<IGpxFeatureRecord>();
                default:
                    return System.Linq.Enumerable.Empty<IGpxFeatureRecord>();
            }
        }

        /// <summary>
        /// Gets the point geometries of the feature type.
        /// </summary>
        public IEnumerable<IPoint2D> GetGeometries(GpxFeatureType ftype)
        {
            // Unlike GetRecords, a whole route or track has no geometry of its own here: asking
            // for Route returns the same route points as RoutePoint, and Track the same points as
            // TrackPoint.
            switch (ftype)
            {
                case GpxFeatureType.WayPoint:
                    return this.Waypoints;
                case GpxFeatureType.Route:
                case GpxFeatureType.RoutePoint:
                    return this.Routes.SelectMany(d => d.RoutePoints);
                case GpxFeatureType.Track:
                case GpxFeatureType.TrackPoint:
                    return this.Tracks.SelectMany(g => g.TrackSegments).SelectMany(k => k.Points);
                default:
                    return System.Linq.Enumerable.Empty<IPoint2D>();
            }
        }

        /// <summary>
        /// Add a feature to the list of its feature type.
        /// </summary>
        public void AddFeature(GpxFeatureBase a)
        {
            // The cast in each case relies on FeatureType matching the runtime class of the
            // feature; any other type, including RoutePoint and TrackPoint, falls through and is
            // not added.
            switch (a.FeatureType)
            {
                case GpxFeatureType.WayPoint:
                    if (this.Waypoints == null)
                    {
                        this.Waypoints = new List<GpxWayPoint>();
                    }
                    this.Waypoints.Add((GpxWayPoint)a);
                    break;
                case GpxFeatureType.Route:
                    if (this.Routes == null)
                    {
                        this.Routes = new List<GpxRoute>();
                    }
                    this.Routes.Add((GpxRoute)a);
                    break;
                case GpxFeatureType.Track:
                    if (this.Tracks == null)
                    {
                        this.Tracks = new List<GpxTrack>();
                    }
                    this.Tracks.Add((GpxTrack)a);
                    break;
            }
        }

        #endregion

        #region Properties

        internal Metadata Metadata
        {
            get { return metadata; }
            set { metadata = value; }
        }

        internal IList<GpxWayPoint> Waypoints
        {
            get { return waypoints; }
            set { waypoints = value; }
        }

        internal IList<GpxRoute> Routes
        {
            get { return routes; }
            set { routes = value; }
        }

        internal IList<GpxTrack> Tracks
        {
            get { return tracks; }
            set { tracks = value; }
        }

        #endregion

        #region IXmlSerializable2 Members

        /// <summary>
        /// Converts the document to a standard XML element.
        /// </summary>
        /// <param name="ns">The namespace of the features.</param>
        /// <returns>XElement.</returns>
        public XElement ToXml(XNamespace ns)
        {
            var result = new XElement(StringResourceDecoder.Decrypt("", 60062));
            result.Add(new XAttribute(StringResourceDecoder.Decrypt("", 59662), StringResourceDecoder.Decrypt("", 60003)));
            result.Add(new XAttribute(StringResourceDecoder.Decrypt("", 59319), StringResourceDecoder.Decrypt("", 57651)));
            result.Add(new XAttribute(StringResourceDecoder.Decrypt("", 62127), GpxXmlHelpers.GpxNamespace));

            XNamespace xsi = XNamespace.Get(StringResourceDecoder.Decrypt("", 61008));
            result.Add(new XAttribute(XNamespace.Xmlns + StringResourceDecoder.Decrypt("", 59076), xsi));

            // The buffer starts from a fixed decoded text and gains one line per distinct
            // extension namespace; the finished text becomes a single attribute in the xsi
            // namespace.
            var buffer = new StringBuilder(StringResourceDecoder.Decrypt("", 58961));
            ExtensionItemBase[] extensions = GpxFeatureHelpers.GetFieldDefinitions();
            var written = new List<string>();

            // Declare each extension namespace once
            foreach (var extension in extensions)
            {
                string extensionNamespace = extension.NamespaceUri;

                // Extensions that share a namespace URI are declared only once, so only the first
                // extension's prefix and alias are used for that URI.
                if (written.Contains(extensionNamespace))
                {
                    continue;
                }

                result.Add(new XAttribute(XNamespace.Xmlns + extension.Prefix, extensionNamespace));
                buffer.AppendLine($"{extensionNamespace}{StringResourceDecoder.Decrypt("", 58486)}{extension.Alias}{StringResourceDecoder.Decrypt("", 58486)}");
                written.Add(extensionNamespace);
            }

            result.Add(new XAttribute(xsi + StringResourceDecoder.Decrypt("", 62825), buffer.ToString()));

            // Child elements go out in a fixed order, all waypoints, then routes, then tracks, and
            // a null list simply writes nothing.
            if (this.Waypoints != null)
            {
                foreach (var wpt in this.Waypoints)
                {
                    result.Add(wpt.ToXml(ns));
                }
            }

            if (this.Routes != null)
            {
                foreach (var rte in this.Routes)
                {
                    result.Add(rte.ToXml(ns));
                }
            }

            if (this.Tracks != null)
            {
                foreach (var trk in this.Tracks)
                {
                    result.Add(trk.ToXml(ns));
                }
            }

            return result;
        }

        /// <summary>
        /// Load GPX from xml element into the file.
        /// </summary>
        /// <param name="element">The element.</param>
        public void FromXml(XElement element)
        {
            // Both early returns leave the document exactly as it was, so a null element or a root
            // without the required attribute loads nothing.
            if (element == null)
            {
                return;
            }

            if (element.FirstAttributeNamed(StringResourceDecoder.Decrypt("", 62789)) == null)
            {
                return;
            }

            // Drop the namespace declarations that are not needed
            element.AllAttributes(x => x.IsNamespaceDeclaration &&
                                          x.Name.LocalName != StringResourceDecoder.Decrypt("", 58572) &&
                                          x.Name.LocalName != StringResourceDecoder.Decrypt("", 58183)).Remove();

            // Read the header info:
            this.Name = element.Attribute(StringResourceDecoder.Decrypt("", 60542))?.Value ?? string.Empty;
            // A missing name or description attribute becomes an empty string rather than null.
            this.Description = element.Attribute(StringResourceDecoder.Decrypt("", 62999))?.Value ?? string.Empty;

            // Must follow the Name assignment, because ReadMetadata branches on the Name just
            // read.
            this.Metadata = this.ReadMetadata(element);

            // Read waypoints
            var wpts = element.Elements(StringResourceDecoder.Decrypt("", 58989));
            // The context is built from the first element only, which may be null when there are
            // none, and is shared by every waypoint.
            var wptContext = GpxXmlHelpers.ParseFeature(wpts.FirstOrDefault(), GpxFeatureType.WayPoint);
            List<GpxWayPoint> wptset = wpts.Select((t, index) =>
                {
                    var p = new GpxWayPoint(wptContext);
                    // Positions are 1-based in document order.
                    p.Position = index + 1;
                    p.FromXml(t);
                    return p;
                }).ToList();
            // Runs after ToList so that every waypoint has been read before field lengths are
            // measured.
            UpdateAttributes(wptContext, wptset);
            this.Waypoints = wptset;

            // Read routes
            var rtes = element.Elements(StringResourceDecoder.Decrypt("", 63081));
            var rteContext = GpxXmlHelpers.ParseFeature(rtes.FirstOrDefault(), GpxFeatureType.Route);
            GpxContext rtePointContext = null;
            // The offset and point context are captured by the lambda; ToList runs it in index
            // order, so each route sees the totals left by the routes before it.
            int rtePointOffset = 0;
            List<GpxRoute> rteset = rtes.Select((t, index) =>
                {
                    var r = new GpxRoute(rteContext);
                    r.Position = r.SourceId = index + 1;
                    // Offset is the number of points in all earlier routes: for routes of 3, 5 and
                    // 2 points the offsets are 0, 3 and 8.
                    r.PointOffset = rtePointOffset;
                    r.Context = rtePointContext;
                    r.FromXml(t);
                    rtePointOffset += r.RoutePoints.Count();
                    // The first route starts with a null point context and builds its own in
                    // FromXml; every later route is handed that same context before it reads.
                    if (rtePointContext == null)
                    {
                        rtePointContext = r.Context;
                    }
                    return r;
                }).ToList();
            UpdateAttributes(rteContext, rteset);
            this.Routes = rteset;

            // Read tracks
            var trks = element.Elements(StringResourceDecoder.Decrypt("", 62052));
            var trkContext = GpxXmlHelpers.ParseFeature(trks.FirstOrDefault(), GpxFeatureType.Track);
            GpxContext trkPointContext = null;
            int trkPointOffset = 0;
            List<GpxTrack> trkset = trks.Select((t, index) =>
                {
                    var r = new GpxTrack(trkContext);
                    // Tracks follow the route scheme, but the offset counts points across all
                    // segments of each earlier track.
                    r.Position = r.SourceId = index + 1;
                    r.PointOffset = trkPointOffset;
                    r.Context = trkPointContext;
                    r.FromXml(t);
                    // A track of two segments with 4 and 6 points moves the next track's offset on
                    // by 10.
                    trkPointOffset += r.TrackSegments.Sum(s => s.Points.Count());
                    if (trkPointContext == null)
                    {
                        trkPointContext = r.Context;
                    }
                    return r;
                }).ToList();
            UpdateAttributes(trkContext, trkset);
            this.Tracks = trkset;
        }

        /// <summary>
        /// Sets the field lengths from the longest values of the features.
        /// </summary>
        /// <param name="a">The context of the feature type.</param>
        /// <param name="b">The features of the feature type.</param>
        private static void UpdateAttributes(GpxContext a, IEnumerable<GpxFeatureBase> b)
        {
            // An empty feature list leaves the context untouched.
            GpxFeatureBase first = b.FirstOrDefault();
            if (first == null)
            {
                return;
            }

            string descriptionName = GpxFeatureBase.GpxFeatureNames.Description;
            // The longest description across all features is stored on the first feature only:
            // descriptions of 5, 12 and 7 characters store 12.
            int maxLength = b.Max(s => s.Description.Length);
            first.SetAttributeValue(descriptionName, maxLength);

            // With no link attributes in the context the description length is the only value set.
            LayerInfo[] linkFields = a.LinkAttributes;
            if (linkFields == null)
            {
                return;
            }

            for (int i = 0; i < linkFields.Length; ++i)
            {
                // Each link field gets the longest text of the link at the same index in each
                // feature, a missing link counting as 0, so features are assumed to hold at least
                // as many links as the context has link fields.
                linkFields[i].Field.Length = b.Max(g =>
                {
                    Link2 link = g.Elements[i];
                    return link == null ? 0 : link.ToString().Length;
                });
            }
        }

        private Metadata ReadMetadata(XElement element)
        {
            // When the header Name equals one particular decoded value, metadata is built from
            // child elements of the root itself; for any other name it is read as one child
            // element by XmlExtensions.GetValue.
            if (this.Name == StringResourceDecoder.Decrypt("", 63465))
            {
                var item = new Metadata()
                {
                    Name = element.GetStringValue(StringResourceDecoder.Decrypt("", 63605)),
                    Description = element.GetStringValue(StringResourceDecoder.Decrypt("", 61007)),
                    Time = element.GetNullableDateTime(StringResourceDecoder.Decrypt("", 57745)),
                    Identifier = element.GetStringValue(StringResourceDecoder.Decrypt("", 58812)),
                    Extent = XmlExtensions.GetValue<ExtentBounds>(element, StringResourceDecoder.Decrypt("", 61792))
                };

                XElement authorElement = element.Element(StringResourceDecoder.Decrypt("", 62404));
                string authorName = authorElement == null ? null : authorElement.Value;
                // Author is created lazily by whichever of name, email or link comes first, so it
                // stays null when all three are missing or empty.
                if (!string.IsNullOrEmpty(authorName))
                {
                    if (item.Author == null)
                    {
                        item.Author = new Author();
                    }
                    item.Author.Name = authorName;
                }

                XElement emailElement = element.Element(StringResourceDecoder.Decrypt("", 62645));
                string emailText;
                if (emailElement == null)
                {
                    emailText = null;
                }
                else
                {
                    emailText = emailElement.Value;
                }
                if (!string.IsNullOrEmpty(emailText))
                {
                    if (item.Author == null)
                    {
                        item.Author = new Author();
                    }

                    // Text before the first at-sign becomes the email Name and the part after it
                    // the Address; without an at-sign the Address is empty, and with two the
                    // Address holds only the part between them.
                    var str = emailText.Split('@', StringSplitOptions.None);
                    var ext = new Email()
                    {
                        Name = str[0],
                        Address = str.Length > 1 ? str[1] : string.Empty
                    };
                    item.Author.Email = ext;
                }

                XElement linkUrlElement = element.Element(StringResourceDecoder.Decrypt("", 59380));
                string linkUrl;
                if (linkUrlElement == null)
                {
                    linkUrl = null;
                }
                else
                {
                    linkUrl = linkUrlElement.Value;
                }
                XElement linkTextElement = element.Element(StringResourceDecoder.Decrypt("", 58672));
                string linkText;
                if (linkTextElement == null)
                {
                    linkText = null;
                }
                else
                {
                    linkText = linkTextElement.Value;
                }
                // A link is stored only when its URL is not empty; its text may stay null.
                if (!string.IsNullOrEmpty(linkUrl))
                {
                    if (item.Author == null)
                    {
                        item.Author = new Author();
                    }
                    item.Author.Link = new Link2
                    {
                        Url = linkUrl,
                        Text = linkText
                    };
                }

                return item;
            }

            return XmlExtensions.GetValue<Metadata>(element, StringResourceDecoder.Decrypt("", 59755));
        }

        /// <summary>
        /// Saves this instance to a XDocument.
        /// </summary>
        public XDocument ToDocument()
        {
            // Writes features with the standard GPX namespace.
            return new XDocument(new object[] { this.ToXml(GpxXmlHelpers.GpxNamespace) });
        }

        /// <summary>
        /// Loads this instance from a XDocument
        /// </summary>
        /// <param name="doc">The document.</param>
        public void FromDocument(XDocument doc)
        {
            // A null document, or one with no root, passes null on and so loads nothing.
            this.FromXml(doc == null ? null : doc.Root);
        }

        #endregion
    }
}
