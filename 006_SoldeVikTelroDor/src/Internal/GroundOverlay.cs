namespace SoldeVik.TelroDor.Internal
{
    using System.Xml.Linq;
    using SoldeVik.TelroDor.Internal;
    using KML;

    /// <summary>
    /// Element of <see cref="KmlRoot" />. Draws an image overlayed on the earth (or a specified altitude).
    /// </summary>
    internal sealed class GroundOverlay : Overlay
    {
        /// <summary>
        /// The XML element name for <see cref="GroundOverlay" />.
        /// </summary>
        internal const string GroundOverlayTag = "GroundOverlay";
        private const string sKmlDefaultAltitude = "altitude";
        private const string sKmlDefaultAltitudeMode = "altitudeMode";
        private const int iKmlDefaultDrawOrder = 0;
        private const AltitudeMode eKmlDefaultAltitudeMode = AltitudeMode.ClampToGround;
        private double dGroundOverlayAltitude;
        private AltitudeMode eGroundOverlayAltitudeMode;
        private LatLonBox latlonBoxGroundOverlayLatLonBox;
        private LatLonQuad latlonQuadGroundOverlayLatLonQuad;

        /// <summary>
        /// Initializes a new instance of the <see cref="GroundOverlay" /> class.
        /// </summary>
        public GroundOverlay() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="GroundOverlay" /> class.
        /// </summary>
        /// <param name="baseFeature">Passes to the constructor of the ancestor class <see cref="Overlay" />.</param>
        public GroundOverlay(KmlFeature baseFeature) : base(baseFeature) { }

        /// <summary>
        /// Gets and sets the general height, in meters, in which the <see cref="GroundOverlay" /> should be drawn. The
        /// interpretation of the altitude is based on the <see cref="AltitudeMode" />.
        /// </summary>
        public double Altitude
        {
            get { return dGroundOverlayAltitude; }
            set { dGroundOverlayAltitude = value; }
        }

        /// <summary>
        /// Gets and sets the <see cref="GroundOverlay" /> height, interpreted with respect to one of three altitude modes.
        /// </summary>
        public AltitudeMode AltitudeMode
        {
            get { return eGroundOverlayAltitudeMode; }
            set { eGroundOverlayAltitudeMode = value; }
        }

        /// <summary>
        /// Gets and sets the child element of <see cref="GroundOverlay" /> that positions the image
        /// by the edges of a box and its rotation.
        /// </summary>
        public LatLonBox BoundingBox
        {
            get { return latlonBoxGroundOverlayLatLonBox; }
            set { latlonBoxGroundOverlayLatLonBox = value; }
        }

        /// <summary>
        /// Gets and sets the child element of <see cref="GroundOverlay" /> that allows Overlays to
        /// be not-rectangular in shape and is rendered as a texture-mapped quadrilateral.
        /// </summary>
        public LatLonQuad Quad
        {
            get { return latlonQuadGroundOverlayLatLonQuad; }
            set { latlonQuadGroundOverlayLatLonQuad = value; }
        }

        /// <summary>
        /// Gets the xml tag name for this object.
        /// </summary>
        protected override string ElementName
        {
            get { return GroundOverlayTag; }
        }

        /// <summary>
        /// Reads the <see cref="GroundOverlay" /> specific elements from an <see cref="XElement" />.
        /// </summary>
        /// <param name="groundOverlayElement">
        /// An <see cref="XElement" /> that represents a <see cref="GroundOverlay" />.
        /// </param>
        protected internal override void ReadXml(XElement groundOverlayElement)
        {
            if (groundOverlayElement == null) throw ExceptionFactory.CreateArgumentNull(StringDecoder.Decode("", 62639));
            base.ReadXml(groundOverlayElement);
            Altitude = groundOverlayElement.ParseKmlElementForOptionalInt(sKmlDefaultAltitude).GetValueOrDefault();

            // Let's now move onto the simple / common elements

            string altitudeMode = groundOverlayElement.ParseKmlElementForDouble(sKmlDefaultAltitudeMode);
            AltitudeMode = EnumHelper.Parse<AltitudeMode>(AltitudeModeNames.AltitudeModeNames2, altitudeMode, eKmlDefaultAltitudeMode);

            XElement xelementLatLonBox = groundOverlayElement.Element(LatLonBox.LatLonBoxTag);
            if (xelementLatLonBox != null)
            {
                try
                {
                    BoundingBox = new LatLonBox();
                    BoundingBox.ReadXml(xelementLatLonBox);
                }
                catch
                {
                    BoundingBox = null;
                }
                return;
            }

            XElement xelementLatLonQuad = groundOverlayElement.Element(LatLonQuad.LatLonQuadTag);

            if (xelementLatLonQuad != null)
            {
                Quad = new LatLonQuad();
                Quad.ReadXml(xelementLatLonQuad);
            }
        }

        /// <summary>
        /// Creates an <see cref="XElement" /> based on this <see cref="GroundOverlay" /> class.
        /// </summary>
        /// <returns>An <see cref="XElement" /> that represents this <see cref="GroundOverlay" /> class.</returns>
        protected internal override XElement WriteXml()
        {
            XElement groundOverlay = base.WriteXml();
#pragma warning disable IDE0017
            XElement xelementAltitude = new XElement(StringDecoder.Decode("⨀ɢ㜥ꋒᱪ殓赸ꨚᡵꗄ쏰໶ᤅ㐁ퟞ덫㎩䈋섺ษ蜫ⴳᙯ偭貪븬椷㯠嗑騫䊅寣ꪽ㧻릗păӋ坰㴲䚦☨穮ᔔ솂yऀ", 62951),
                    Altitude);
#pragma warning restore IDE0017
            XmlExtensions.AddElementIfNotNull(groundOverlay, xelementAltitude);

            // Let's now move onto the simple / common elements
            if (eGroundOverlayAltitudeMode != AltitudeMode.ClampToGround)
            {
                string altitudeMode = EnumHelper.GetName(AltitudeModeNames.AltitudeModeNames2, AltitudeMode);
#pragma warning disable IDE0017
                XElement xelementAltitudeMode = new XElement(StringDecoder.Decode("⨂ɸ㜷ꋛᱢ殜赘ꨓᡟꗇ쏣໥ᤞ㐅퟿더㎬䈌섷่蜖️⴫ᘽ偣貮븰椨㯺嗌騗䋳寧ꫯ㦯랞ũӈ场㵱䚸☶穪ᔋ솑", 58826),
                            altitudeMode);
#pragma warning restore IDE0017
                XmlExtensions.AddElementIfNotNull(groundOverlay, xelementAltitudeMode);
            }

            XmlExtensions.AddElementIfNotNull(groundOverlay, BoundingBox != null ? BoundingBox.ToXml() : null);

            if (Quad != null)
                XmlExtensions.AddElementIfNotNull(groundOverlay, Quad.ToXml());

            return groundOverlay;
        }
    }
}
