/*
 * Holds one GPX dataset as a name, description, metadata and three feature lists (waypoints,
 * routes and tracks), and converts it to and from LINQ to XML. ReadXml fills every part from a gpx
 * root element. It gives each feature a 1-based index, and gives routes and tracks a running point
 * offset and a point or segment template taken from the first feature. UpdateFieldLengths then
 * sizes name and extension columns across each list. ToXml writes the lists back under a new gpx
 * element with version, namespace and schemaLocation attributes, while the query methods behind
 * the Dataset overrides report which types hold data and return their columns, features and
 * points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GpxDocument : Dataset, IGpxSerializable
    {
        /// <summary>
        /// File extension without a leading dot.
        /// </summary>
        internal const string FileExtension = "gpx";
        private string m_sName;
        private string m_sDescription;
        private PackageMetadata m_Metadata;
        /// <summary>
        /// The three feature lists stay null until ReadXml or AddFeature assigns them; ReadXml
        /// assigns all three, possibly empty, once the root passes its checks.
        /// </summary>
        private IList<WaypointFeature> m_Waypoints;
        private IList<RouteFeature> m_Routes;
        private IList<TrackFeature> m_Tracks;

        public string Name
        {
            get
            {
                return m_sName;
            }

            set
            {
                m_sName = value;
            }
        }

        public string Description
        {
            get
            {
                return m_sDescription;
            }
            set
            {
                m_sDescription = value;
            }
        }

        /// <summary>
        /// Returns the name held in the metadata, or null if there is no metadata
        /// </summary>
        /// <returns></returns>
        public string Creator
        {
            get
            {
                PackageMetadata oMetadata = this.Metadata;
                if (oMetadata is null)
                {
                    return null;
                }

                // Creator reads the metadata Title, not the creator attribute, which ReadXml
                // stores in Description instead.
                return oMetadata.Title;
            }
        }

        internal PackageMetadata Metadata
        {
            get
            {
                return m_Metadata;
            }
            set
            {
                m_Metadata = value;
            }
        }

        internal IList<WaypointFeature> Waypoints
        {
            get
            {
                return m_Waypoints;
            }
            set
            {
                m_Waypoints = value;
            }
        }

        internal IList<RouteFeature> Routes
        {
            get
            {
                return m_Routes;
            }
            set
            {
                m_Routes = value;
            }
        }

        internal IList<TrackFeature> Tracks
        {
            get
            {
                return m_Tracks;
            }
            set
            {
                m_Tracks = value;
            }
        }

        /// <summary>
        /// Returns a list of feature types (waypoint, route point, route, track point, track) that exist in the gpx
        /// </summary>
        /// <returns></returns>

        public IEnumerable<GpxFeatureType> EnumerateFeatureTypes()
        {
            GpxDocument it = this;
            // A type is reported only when its list is non-null and non-empty. A route list yields
            // RoutePoint and Route together even if those routes hold no points, and a track list
            // yields TrackPoint and Track. The output order is WayPoint, RoutePoint, Route,
            // TrackPoint, Track.
            if (it.Waypoints is object && it.Waypoints.Count > 0)
            {
                yield return GpxFeatureType.WayPoint;
            }

            if (it.Routes is object && it.Routes.Count > 0)
            {
                yield return GpxFeatureType.RoutePoint;
                yield return GpxFeatureType.Route;
            }

            if (it.Tracks is object && it.Tracks.Count > 0)
            {
                yield return GpxFeatureType.TrackPoint;
                yield return GpxFeatureType.Track;
            }
        }

        /// <summary>
        /// Returns the column specs of the first feature of the given type; if blnCommonOnly is true, only the common ones
        /// </summary>
        /// <param name="eFeatureType"></param>
        /// <param name="blnCommonOnly"></param>
        /// <returns></returns>
        public IEnumerable<ColumnSpec> GetList(GpxFeatureType eFeatureType, bool blnCommonOnly)
        {
            var lst = new List<ColumnSpec>();
            // Columns come from the first feature only, so other features' columns are not
            // consulted; with no feature of that type the empty list is returned.
            GpxFeature oFeature = GetFeaturesOfType(eFeatureType).FirstOrDefault();
            if (oFeature is null)
            {
                return lst;
            }

            // Common columns always come first and specific ones after, so common columns keep the
            // same positions in both modes.
            lst.AddRange(oFeature.GetCommonColumns());
            if (blnCommonOnly)
            {
                return lst;
            }

            lst.AddRange(oFeature.GetSpecificColumns());
            return lst;
        }

        /// <summary>
        /// Returns the list of waypoints/routes/route points/tracks/track points of a matching type
        /// </summary>
        /// <param name="eFeatureType"></param>
        /// <returns></returns>
        public IEnumerable<GpxFeature> GetFeaturesOfType(GpxFeatureType eFeatureType)
        {
            switch (eFeatureType)
            {
                case GpxFeatureType.WayPoint:
                    {
                        // Whole-feature cases return the stored list itself, not a copy, so
                        // callers see later additions.
                        return this.Waypoints;
                    }

                case GpxFeatureType.Route:
                    {
                        return this.Routes;
                    }

                case GpxFeatureType.RoutePoint:
                    {
                        // Point cases flatten every route, or every track and its segments, into
                        // one deferred sequence in list order; for example, routes with 2 and 3
                        // points yield 5 route points.
                        return this.Routes.SelectMany(x => x.Points).Cast<GpxFeature>();
                    }

                case GpxFeatureType.Track:
                    {
                        return this.Tracks;
                    }

                case GpxFeatureType.TrackPoint:
                    {
                        return this.Tracks.SelectMany(x => x.Segments).SelectMany(y => y.Points).Cast<GpxFeature>();
                    }

                default:
                    {
                        // Any unmatched type gives an empty sequence rather than null.
                        return Enumerable.Empty<GpxFeature>();
                    }
            }
        }

        /// <summary>
        /// Returns the points of the gpx that belong to the given feature type
        /// </summary>
        /// <param name="eFeatureType"></param>
        /// <returns></returns>
        public IEnumerable<GpxPoint> GetPoints(GpxFeatureType eFeatureType)
        {
            switch (eFeatureType)
            {
                case GpxFeatureType.WayPoint:
                    {
                        return this.Waypoints;
                    }

                // Unlike GetFeaturesOfType, the feature type and point type of one family return
                // the same points here.
                case GpxFeatureType.Route:
                case GpxFeatureType.RoutePoint:
                    {
                        return this.Routes.SelectMany(x => x.Points);
                    }

                case GpxFeatureType.Track:
                case GpxFeatureType.TrackPoint:
                    {
                        return this.Tracks.SelectMany(x => x.Segments).SelectMany(y => y.Points);
                    }

                default:
                    {
                        return Enumerable.Empty<GpxPoint>();
                    }
            }
        }

        /// <summary>
        /// Adds a waypoint, route or track to the matching list
        /// </summary>
        /// <param name="oFeature"></param>
        public void AddFeature(GpxElementBase oFeature)
        {
            // The cast follows FeatureType, so an element reporting WayPoint must be a
            // WaypointFeature or the cast throws InvalidCastException; point types and any others
            // fall through and are not stored.
            switch (oFeature.FeatureType)
            {
                case GpxFeatureType.WayPoint:
                    {
                        // Each list is created on its first add, so a document built only through
                        // AddFeature keeps null lists for types never added.
                        if (this.Waypoints is null)
                        {
                            this.Waypoints = new List<WaypointFeature>();
                        }

                        this.Waypoints.Add((WaypointFeature)oFeature);
                        break;
                    }

                case GpxFeatureType.Route:
                    {
                        if (this.Routes is null)
                        {
                            this.Routes = new List<RouteFeature>();
                        }

                        this.Routes.Add((RouteFeature)oFeature);
                        break;
                    }

                case GpxFeatureType.Track:
                    {
                        if (this.Tracks is null)
                        {
                            this.Tracks = new List<TrackFeature>();
                        }

                        this.Tracks.Add((TrackFeature)oFeature);
                        break;
                    }
            }
        }

        /// <summary>
        /// The Dataset overrides delegate to the public methods above, so both entry points give
        /// the same results.
        /// </summary>
        public override IEnumerable<GpxFeatureType> ListFeatureTypes() => EnumerateFeatureTypes();

        public override IEnumerable<ColumnSpec> ListFields(GpxFeatureType featureType, bool commonOnly) => GetList(featureType, commonOnly);

        public override IEnumerable<GpxPoint> ReadPoints(GpxFeatureType featureType) => GetPoints(featureType);

        public override IEnumerable<GpxFeature> Select(GpxFeatureType featureType) => GetFeaturesOfType(featureType);

        /// <summary>
        /// Explicit implementation: callers holding an IGpxSerializable reach ReadXml through
        /// FromXml.
        /// </summary>
        void IGpxSerializable.FromXml(XElement element) => ReadXml(element);

        public XElement ToXml(XNamespace gpxns)
        {
            // The root element name is created without gpxns; the namespace is declared by the
            // xmlns attribute, and child elements receive gpxns.
            var oGPXElement = new XElement("gpx");

            // add attributes
            oGPXElement.Add(new XAttribute("version", "1.1"));
            oGPXElement.Add(new XAttribute("creator", "TelroDor"));
            oGPXElement.Add(new XAttribute("xmlns", GpxXml.GpxNamespace));
            XNamespace xns = XNamespace.Get(@"http://www.w3.org/2001/XMLSchema-instance");
            oGPXElement.Add(new XAttribute(XNamespace.Xmlns + "xsi", xns));

            // schemaLocation is a space-separated list of namespace and location pairs starting
            // with the GPX 1.1 pair; each loop pass appends one more pair and leaves a trailing
            // space.
            var oSB = new StringBuilder("http://www.topografix.com/GPX/1/1 http://www.topografix.com/GPX/1/1/gpx.xsd ");
            var lstAdded = new List<string>();
            ElementTemplate[] vTemplates = FeatureHelpers.GetDefaultSymbols();
            for (int i = 0; i < vTemplates.Length; i++)
            {
                ElementTemplate oTemplate = vTemplates[i];
                string sNamespace = oTemplate.KeyPrefix;
                // Templates sharing a KeyPrefix are declared once: the first such template
                // supplies the prefix Tag and the schema Identifier, and later duplicates are
                // skipped.
                if (lstAdded.Contains(sNamespace))
                {
                    continue;
                }

                oGPXElement.Add(new XAttribute(XNamespace.Xmlns + oTemplate.Tag, sNamespace));
                oSB.Append($"{sNamespace} {oTemplate.Identifier} ");
                lstAdded.Add(sNamespace);
            }

            oGPXElement.Add(new XAttribute(xns + "schemaLocation", oSB.ToString()));

            // Children go out in the fixed order waypoints, routes, tracks; null lists are skipped
            // and empty ones add nothing.
            if (this.Waypoints is object)
            {
                foreach (var oWaypoint in this.Waypoints)
                    oGPXElement.Add(oWaypoint.ToXml(gpxns));
            }

            if (this.Routes is object)
            {
                foreach (var oRoute in this.Routes)
                    oGPXElement.Add(oRoute.ToXml(gpxns));
            }

            if (this.Tracks is object)
            {
                foreach (var oTrack in this.Tracks)
                    oGPXElement.Add(oTrack.ToXml(gpxns));
            }

            return oGPXElement;
        }

        public void ReadXml(XElement oXEle)
        {
            // A null element, or one failing the gpx check, returns before any assignment, so all
            // earlier values remain.
            if (oXEle is null)
            {
                return;
            }

            if (!XmlExtensions.ElementValueEquals(oXEle, "gpx"))
            {
                return;
            }

            XAttribute oNameAttr = oXEle.Attribute("name");
            // A missing name attribute becomes an empty string; the creator attribute goes to
            // Description.
            this.Name = (oNameAttr is object ? oNameAttr.Value : null) ?? string.Empty;
            XAttribute oCreatorAttr = oXEle.Attribute("creator");
            this.Description = (oCreatorAttr is object ? oCreatorAttr.Value : null) ?? string.Empty;
            // Must run after Name is set, because ReadMetadata branches on Name.
            this.Metadata = ReadMetadata(oXEle);

            IEnumerable<XElement> vWaypointElements = oXEle.Elements("waypoint");
            // One context parsed from the first waypoint element is shared by every waypoint, and
            // UpdateFieldLengths later writes the column lengths into it.
            GpxWriteContext wayPointTemplate = GpxXml.ParseFeature(vWaypointElements.FirstOrDefault(), GpxFeatureType.WayPoint);
            List<WaypointFeature> lstWaypoints = vWaypointElements.Select((oEle, i) =>
            {
                var oWaypoint = new WaypointFeature(wayPointTemplate);
                // Index is 1-based from the element's position among its siblings of the same
                // name.
                oWaypoint.Index = i + 1;
                oWaypoint.ReadXml(oEle);
                return oWaypoint;
            }).ToList();
            UpdateFieldLengths(wayPointTemplate, lstWaypoints);
            this.Waypoints = lstWaypoints;

            IEnumerable<XElement> vRouteElements = oXEle.Elements("route");
            GpxWriteContext routeTemplate = GpxXml.ParseFeature(vRouteElements.FirstOrDefault(), GpxFeatureType.Route);
            // routeSeed and pointCount are captured by the lambda and change as it runs. ToList
            // forces one call per element in document order, so each route sees the totals of the
            // routes before it.
            GpxWriteContext routeSeed = null;
            int pointCount = 0;
            List<RouteFeature> lstRoutes = vRouteElements.Select((oEle, i) =>
            {
                var oRoute = new RouteFeature(routeTemplate);
                oRoute.Index = i + 1;
                // PointOffset counts the points in all earlier routes; for example, routes with 3,
                // 5 and 2 points get offsets 0, 3 and 8.
                oRoute.PointOffset = pointCount;
                // The first route reads with a null point template; the template it then creates
                // is shared by every later route.
                oRoute.PointTemplate = routeSeed;
                oRoute.ReadXml(oEle);
                pointCount += oRoute.Points.Count;
                if (routeSeed is null)
                {
                    routeSeed = oRoute.CreatePointTemplate();
                }

                return oRoute;
            }).ToList();
            UpdateFieldLengths(routeTemplate, lstRoutes);
            this.Routes = lstRoutes;

            IEnumerable<XElement> vTrackElements = oXEle.Elements("track");
            GpxWriteContext trackTemplate = GpxXml.ParseFeature(vTrackElements.FirstOrDefault(), GpxFeatureType.Track);
            GpxWriteContext trackSegmentTemplate = null;
            int trackPointCount = 0;
            List<TrackFeature> lstTracks = vTrackElements.Select((oEle, i) =>
            {
                var oTrack = new TrackFeature(trackTemplate);
                oTrack.Index = i + 1;
                // Track offsets count points over all segments of earlier tracks; for example, a
                // first track with segments of 4 and 6 points gives the second track an offset of
                // 10.
                oTrack.PointOffset = trackPointCount;
                // As with routes, the first track reads with a null segment template, and the
                // template it creates serves the rest.
                oTrack.SegmentTemplate = trackSegmentTemplate;
                oTrack.ReadXml(oEle);
                trackPointCount += oTrack.Segments.Sum(x => x.Points.Count);
                if (trackSegmentTemplate is null)
                {
                    trackSegmentTemplate = oTrack.CreateSegmentTemplate();
                }

                return oTrack;
            }).ToList();
            UpdateFieldLengths(trackTemplate, lstTracks);
            this.Tracks = lstTracks;
        }

        /// <summary>
        /// Sets the maximum name and link lengths of the features on the first feature and on the context items
        /// </summary>
        /// <param name="oContext"></param>
        /// <param name="oFeatureList"></param>
        /// <remarks></remarks>
        private static void UpdateFieldLengths(GpxWriteContext oContext, IEnumerable<GpxElementBase> oFeatureList)
        {
            // An empty list returns at once, leaving the context untouched.
            GpxElementBase oFirst = oFeatureList.FirstOrDefault();
            if (oFirst is null)
            {
                return;
            }

            // The longest Name across the whole list is stored on the first feature only, under
            // SecondaryName; for example, names of length 3 and 9 store 9.
            oFirst.ApplyNamedItem(GpxElementBase.XmlNames.SecondaryName, oFeatureList.Max(x => x.Name.Length));

            ItemHolder[] vItems = oContext.ChildAttributes;
            // With no child attributes, the extension columns are left unsized.
            if (vItems is null)
            {
                return;
            }

            int iCount = vItems.Length;
            for (int i = 0; i < iCount; i++)
            {
                // Child attribute i is paired by position with each feature's i-th extension. Its
                // column length is the longest ToString of those extensions, and a feature lacking
                // one counts as 0; for example, lengths 4, none and 7 give 7.
                vItems[i].Column.Length = oFeatureList.Max(x =>
                {
                    GpxLink oLink = x.Extensions.ElementAtOrDefault(i);
                    if (oLink is null)
                    {
                        return 0;
                    }

                    return oLink.ToString().Length;
                });
            }
        }

        /// <summary>
        /// Reads the metadata, either from the metadata element or, for version 1.0, from the root's child elements
        /// </summary>
        /// <param name="oXEle"></param>
        /// <returns></returns>
        private PackageMetadata ReadMetadata(XElement oXEle)
        {
            // Only a name attribute of exactly "1.0" selects the flat layout below; any other
            // value deserializes the metadata child element.
            if (!string.Equals(this.Name, "1.0"))
            {
                return XmlExtensions.DeserializeChild<PackageMetadata>(oXEle, "metadata");
            }

            var oMetadata = new PackageMetadata();
            // In the flat layout, the name, desc, time, keywords and bounds children fill Title,
            // Summary, ReleasedOn, Version and Target.
            oMetadata.Title = XmlExtensions.StringValueOrEmpty(oXEle, "name");
            oMetadata.Summary = XmlExtensions.StringValueOrEmpty(oXEle, "desc");
            oMetadata.ReleasedOn = XmlExtensions.DateTimeValueOrNull(oXEle, "time");
            oMetadata.Version = XmlExtensions.StringValueOrEmpty(oXEle, "keywords");
            oMetadata.Target = XmlExtensions.DeserializeChild<WindowBounds>(oXEle, "bounds");

            // Author is created only when author, email or url text is present, and all three
            // share that one instance.
            XElement oAuthorEle = oXEle.Element("author");
            string sAuthor = oAuthorEle is object ? oAuthorEle.Value : null;
            if (!string.IsNullOrEmpty(sAuthor))
            {
                if (oMetadata.Author is null)
                {
                    oMetadata.Author = new Author();
                }

                oMetadata.Author.Name = sAuthor;
            }

            XElement oEmailEle = oXEle.Element("email");
            string sEmail = oEmailEle is object ? oEmailEle.Value : null;
            if (!string.IsNullOrEmpty(sEmail))
            {
                if (oMetadata.Author is null)
                {
                    oMetadata.Author = new Author();
                }

                // Text before the first @ becomes Address and the next part becomes Name, which is
                // empty when there is no @; further parts are dropped. For example, "a@b" gives
                // Address "a" and Name "b".
                string[] vParts = sEmail.Split('@', StringSplitOptions.None);
                var oEmail = new EmailInfo();
                oEmail.Address = vParts[0];
                oEmail.Name = vParts.Length > 1 ? vParts[1] : string.Empty;
                oMetadata.Author.Email = oEmail;
            }

            XElement oUrlEle = oXEle.Element("url");
            string sUrl = oUrlEle is object ? oUrlEle.Value : null;
            XElement oUrlNameEle = oXEle.Element("urlname");
            string sUrlName = oUrlNameEle is object ? oUrlNameEle.Value : null;
            // urlname is read but used only when url has text; the link is stored as the author's
            // Contributor.
            if (!string.IsNullOrEmpty(sUrl))
            {
                if (oMetadata.Author is null)
                {
                    oMetadata.Author = new Author();
                }

                var oLink = new GpxLink();
                oLink.Href = sUrl;
                oLink.Text = sUrlName;
                oMetadata.Author.Contributor = oLink;
            }

            return oMetadata;
        }

        public XDocument ToXDocument()
        {
            // Wraps the ToXml element as the document root, passing GpxXml.GpxNamespace to the
            // child features.
            return new XDocument(new object[] { ToXml(GpxXml.GpxNamespace) });
        }

        public void FromXDocument(XDocument oDoc)
        {
            // A null document passes null, which ReadXml treats as a no-op.
            ReadXml(oDoc is object ? oDoc.Root : null);
        }
    }
}
