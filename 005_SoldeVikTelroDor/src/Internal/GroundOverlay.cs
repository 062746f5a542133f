/*
 * Converts a KML GroundOverlay element to and from an object holding altitude, altitude mode and
 * the overlay's placement as either a LatLonBox or a LatLonQuad. Parse lets the base overlay read
 * its shared content, then fills these fields from child elements. ToXml starts from the base
 * element and appends them. A missing altitude or mode falls back to the defaults below, and a box
 * whose edges cannot be read is dropped rather than failing the whole parse.
 */
using System;
using System.Xml.Linq;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Represents a ground overlay in the KML document. A common select for ground overlays is 
    /// overlaying a map represented as a GroundOverlay to an area of the earth.
    /// </summary>
    internal sealed class GroundOverlay : KmlOverlay
    {
        internal const string ElementTag = "GroundOverlay";

        private const string AltitudeElement = "altitude";
        private const double DefaultAltitude = 0.0;

        private const string AltitudeModeElement = "altitudeMode";
        private const AltitudeMode DefaultAltitudeMode = AltitudeMode.ClampToGround;

        private double _altitude;
        private AltitudeMode _altitudeMode;
        private LatLonBox _latLonBox;
        private LatLonQuad _latLonQuad;

        public GroundOverlay() : base() { }

        public GroundOverlay(KmlFeature feature) : base(feature) { }

        public double Altitude
        {
            get => _altitude;
            set => _altitude = value;
        }

        public AltitudeMode AltitudeMode
        {
            get => _altitudeMode;
            set => _altitudeMode = value;
        }

        public LatLonBox Box
        {
            get => _latLonBox;
            set => _latLonBox = value;
        }

        public LatLonQuad Quad
        {
            get => _latLonQuad;
            set => _latLonQuad = value;
        }

        protected override string Tag => ElementTag;

        protected internal override void Parse(XElement element)
        {
            if (element is null)
                throw new ArgumentNullException(nameof(element));

            // The base class reads the shared feature and overlay content first, so only
            // GroundOverlay-specific children are handled below.
            base.Parse(element);

            // Altitude
            _altitude = XmlExtensions2.GetDouble(element, AltitudeElement) ?? DefaultAltitude;

            // Altitude mode
            string altitudeModeValue = XmlExtensions2.GetString(element, AltitudeModeElement);
            _altitudeMode = XmlExtensions2.FindKeyByValue(AltitudeModeNames.AltitudeModeNames2, altitudeModeValue, DefaultAltitudeMode);

            // LatLonBox
            XElement latLonBoxElement = element.Element(LatLonBox.ElementTag);
            if (!(latLonBoxElement is null))
            {
                // LatLonBox.ReadXml throws when any of its four edges is missing. Catching that
                // leaves _latLonBox null, so ToXml later writes no box at all.
                try
                {
                    _latLonBox = new LatLonBox();
                    _latLonBox.ReadXml(latLonBoxElement);
                }
                catch
                {
                    _latLonBox = null;
                }
            }

            // LatLonQuad
            // A GroundOverlay cannot have a LatLonBox and a LatLonQuad element so this if statement only
            // is hit when the LatLonBox element wasn't found.
            if (latLonBoxElement is null)
            {
                // Reached only when no LatLonBox element exists, so a box that was present but
                // failed to read still keeps any quad from being read.
                XElement latLonQuadElement = element.Element(LatLonQuad.ElementTag);
                if (!(latLonQuadElement is null))
                {
                    // Unlike the box, quad reading is not wrapped in a try, so its exceptions
                    // reach the caller of Parse.
                    _latLonQuad = new LatLonQuad();
                    _latLonQuad.ReadXml(latLonQuadElement);
                }
            }
        }

        protected internal override XElement ToXml()
        {
            XElement parent = base.ToXml();

            // Altitude is written on every call, even when it equals the 0.0 default.
            parent.Add(new XElement(KmlXml.KmlNamespace + AltitudeElement, _altitude));

            // ClampToGround is left out, and Parse reads that absence back as the same default.
            // Any other mode is written by its name from AltitudeModeNames2, the same table Parse
            // searches by value.
            if (_altitudeMode != DefaultAltitudeMode)
            {
                string value = AltitudeModeNames.AltitudeModeNames2[_altitudeMode];
                parent.Add(new XElement(KmlXml.KmlNamespace + AltitudeModeElement, value));
            }

            if (!(_latLonBox is null))
                parent.Add(_latLonBox.ToXml());

            if (!(_latLonQuad is null))
                parent.Add(_latLonQuad.ToXml());

            return parent;
        }
    }
}
