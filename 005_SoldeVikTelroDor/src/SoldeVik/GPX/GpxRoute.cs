/*
 * Writes a route as its base element with each point appended as a child, and reads it back by
 * turning every route-point child into a new point. When no file is set on read, one is built from
 * the first point element and then creates each point. Each point takes an index counted on from
 * the route's own Index, shares the route's RouteInfo, and only then reads its own element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.GPX
{
    /// <summary>
    /// Represents a GPX route.
    /// </summary>
    public sealed class GpxRoute : GpxLine, IGpxRoute
    {
        internal const string Tag = "rte";

        private GpxFile ownerFile;

        /// <summary>
        /// Initializes a new instance of the <see cref="GpxRoute"/> class.
        /// </summary>
        public GpxRoute()
        {
        }

        internal GpxRoute(GpxFile file)
            : base(file)
        {
        }

        #region Overrides

        /// <summary>
        /// Gets the element tag to use when serializing this <see cref="GpxElement"/>
        /// </summary>
        protected override string ElementTag { get { return GpxRoute.Tag; } }

        /// <inheritdoc />
        public override GpxFeatureType FeatureType { get { return GpxFeatureType.Route; } }

        /// <inheritdoc />
        public override XElement Serialize(XNamespace ns = null)
        {
            XElement element = base.Serialize(ns);
            if (this.Points != null)
            {
                // Points that are not GpxElement instances are skipped and not written.
                foreach (GpxElement point in this.Points.OfType<GpxElement>())
                {
                    element.Add(point.Serialize(ns));
                }
            }
            return element;
        }

        /// <inheritdoc />
        public override void Deserialize(XElement element)
        {
            if (element == null) return;
            if (!element.IsNamed(this.ElementTag)) return;

            // Runs before the point loop, which reads this.Index and this.RouteInfo.
            base.Deserialize(element);
            IEnumerable<XElement> pointElements = element.ElementsNamed(GpxRoutePoint.Tag);
            if (this.File == null) this.File = new GpxFile(pointElements.FirstOrDefault(), GpxFeatureType.RoutePoint);

            // ToList runs the Select at once, so points are created and read a single time rather
            // than anew on each enumeration.
            this.Points = pointElements.Select((e, i) =>
            {
                GpxRoutePoint point = this.File.CreateRoutePoint();
                // With a route Index of 10, the point at i = 1 gets 10 + 1 + 1 = 12.
                point.Index = this.Index + i + 1;
                point.RouteInfo = this.RouteInfo;
                point.Deserialize(e);
                return point;
            }).ToList<IGpxPoint>();
        }
        #endregion

        internal GpxFile OwnerFile { get { return this.ownerFile; } set { this.ownerFile = value; } }
    }
}
