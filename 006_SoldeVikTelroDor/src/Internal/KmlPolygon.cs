using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SoldeVik.KML;
namespace SoldeVik.TelroDor.Internal {
    /// <summary>
    /// Stores a <see href="http://code.google.com/apis/kml/documentation/kmlreference.html#polygon">KML Polygon Geometry</see>
    /// with support for the <see href="http://code.google.com/apis/kml/documentation/altitudemode.html#altitudemode">Altitude Mode</see> and the
    /// <see href="http://code.google.com/apis/kml/documentation/kmlreference.html#polygon">Polygon Boundaries</see>.
    /// <para>&#160;</para>
    /// </summary>
    internal sealed class KmlPolygon : Geometry2, IPlacemark, IFlagged {
        #region Constants

        /// <summary>
        /// Name of this KML geometry element.
        /// <para>&#160;</para>
        /// </summary>
        internal const string PolygonElementName = "Polygon";

        /// <summary>
        /// Name of the KML extrude geometry element.
        /// <para>&#160;</para>
        /// </summary>
        private const string ExtrudeElementName = "extrude";

        /// <summary>
        /// Name of the KML tessellate geometry element.
        /// <para>&#160;</para>
        /// </summary>
        private const string TessellateElementName = "tessellate";

        /// <summary>
        /// Name of the KML altitudeMode geometry element.
        /// <para>&#160;</para>
        /// </summary>
        private const string AltitudeModeElementName = "altitudeMode";

        /// <summary>
        /// Name of the KML outerBoundaryIs geometry element.
        /// <para>&#160;</para>
        /// </summary>
        private const string OuterBoundaryElementName = "outerBoundaryIs";

        /// <summary>
        /// Name of the KML innerBoundaryIs geometry element.
        /// <para>&#160;</para>
        /// </summary>
        private const string InnerBoundaryElementName = "innerBoundaryIs";

        /// <summary>
        /// Default value for <see cref="Extrude"/>.
        /// <para>&#160;</para>
        /// </summary>
        private const bool DefaultExtrude = false;

        /// <summary>
        /// Default value for <see cref="Tessellate"/>.
        /// <para>&#160;</para>
        /// </summary>
        private const bool DefaultTessellate = false;

        /// <summary>
        /// Default value for <see cref="AltitudeMode"/>.
        /// <para>&#160;</para>
        /// </summary>
        private const AltitudeMode DefaultAltitudeMode = AltitudeMode.ClampToGround;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Stores the value of the <see cref="Extrude"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private bool extrude;

        /// <summary>
        /// Stores the value of the <see cref="Tessellate"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private bool tessellate;

        /// <summary>
        /// Stores the value of the <see cref="AltitudeMode"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private AltitudeMode altitudeMode;

        /// <summary>
        /// Stores the value of the <see cref="OuterBoundary"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private LinearRing outerBoundary;

        /// <summary>
        /// Stores the value of the <see cref="InnerBoundaries"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private List<LinearRing> innerBoundaries;

        #endregion Fields
        #region Constructors

        /// <summary>
        /// Constructor for a KML Polygon.
        /// <para>&#160;</para>
        /// </summary>
        public KmlPolygon() {
            this.InnerBoundaries = new List<LinearRing>();
        }

        #endregion Constructors
        #region Public properties

        /// <summary>
        /// Defines whether the geometry is connected to the ground with a line.
        /// <para>&#160;</para>
        /// </summary>
        public bool Extrude {
            get { return extrude; }
            set { extrude = value; }
        }

        /// <summary>
        /// Defines whether the geometry is split along the terrain.
        /// <para>&#160;</para>
        /// </summary>
        public bool Tessellate {
            get { return tessellate; }
            set { tessellate = value; }
        }

        /// <summary>
        /// Describes how the geometry is plotted on the terrain.
        /// <para>&#160;</para>
        /// </summary>
        public AltitudeMode AltitudeMode {
            get { return altitudeMode; }
            set { altitudeMode = value; }
        }

        /// <summary>
        /// Gets or sets the Polygon's outer boundary.
        /// <para>&#160;</para>
        /// </summary>
        public LinearRing OuterBoundary {
            get { return outerBoundary; }
            set { outerBoundary = value; }
        }

        /// <summary>
        /// Gets or sets the Polygon's inner boundaries.
        /// <para>&#160;</para>
        /// </summary>
        public List<LinearRing> InnerBoundaries {
            get { return innerBoundaries; }
            set { innerBoundaries = value; }
        }

        #endregion Public Properties
        #region Inherited Public Members

        /// <summary>
        /// The geometry type to add to the KML Placemark, e.g. 'Polygon'.
        /// <para>&#160;</para>
        /// </summary>
        protected override string ElementName {
            get { return PolygonElementName; }
        }

        /// <summary>
        /// Populates the Polygon within with KML data.
        /// <para>&#160;</para>
        /// </summary>
        /// 
        /// <param name="data">
        /// XML element containing the geometry data.
        /// <para>&#160;</para>
        /// </param>
        protected internal override void ReadXml(XElement data) {
            if (data == null) {
                throw ExceptionFactory.nye(StringDecoder.Decode("", 63100));
            }

            SingletonHolder1233.vcw(this, data);

            Nullable<bool> extrude = SingletonHolder1243.vcy(data, ExtrudeElementName);
            this.Extrude = extrude.GetValueOrDefault();

            Nullable<bool> tessellate = SingletonHolder1243.vcy(data, TessellateElementName);
            this.Tessellate = tessellate.GetValueOrDefault();

            string altitudeModeString = SingletonHolder1273.vde(data, StringDecoder.Decode("", 63005));
            this.AltitudeMode = my.jfy<AltitudeMode>(AltitudeModeNames.AltitudeModeNames2, altitudeModeString, AltitudeMode.ClampToGround);

            XElement outerBoundaryElement = Enumerable.First(SingletonHolder0943.vap(data, OuterBoundaryElementName).Elements());
            this.OuterBoundary = new LinearRing();
            SingletonHolder0393.uwj(this.OuterBoundary, outerBoundaryElement);

            this.InnerBoundaries = new List<LinearRing>();

            foreach (XElement innerBoundaryElement in Enumerable.ToList(SingletonHolder1593.vfq(data, InnerBoundaryElementName))) {
                XElement linearRingElement = Enumerable.First(innerBoundaryElement.Elements());
                LinearRing innerBoundary = new LinearRing();
                SingletonHolder0393.uwj(innerBoundary, linearRingElement);
                this.InnerBoundaries.Add(innerBoundary);
            }
        }

        /// <summary>
        /// Returns the KML element for this element, taking into account any specified settings.
        /// <para>&#160;</para>
        /// </summary>
        protected internal override XElement WriteXml() {
            XElement polygonXml = SingletonHolder1323.vdo(this);

            polygonXml.Add(new XElement(StringDecoder.Decode("", 60245), this.Extrude));

            polygonXml.Add(new XElement(StringDecoder.Decode("", 60354), this.Tessellate));

            if (this.AltitudeMode != AltitudeMode.ClampToGround) {
                string altitudeMode = SingletonHolder1363.vdw(AltitudeModeNames.AltitudeModeNames2, this.AltitudeMode);
                polygonXml.Add(new XElement(StringDecoder.Decode("", 58525), altitudeMode));
            }

            XElement outerBoundaryXml = new XElement(OuterBoundaryElementName);

            outerBoundaryXml.Add(SingletonHolder0483.uxb(this.OuterBoundary));

            polygonXml.Add(outerBoundaryXml);

            foreach (LinearRing innerBoundary in this.InnerBoundaries) {
                XElement innerBoundaryXml = new XElement(StringDecoder.Decode("", 60400));

                innerBoundaryXml.Add(SingletonHolder0483.uxb(innerBoundary));

                polygonXml.Add(innerBoundaryXml);
            }

            return polygonXml;
        }

        #endregion Inherited Public Members
    }
}
