using System;
using System.Xml.Linq;
using SoldeVik.KML;
namespace SoldeVik.TelroDor.Internal {
    /// <summary>
    /// Stores a <a href="http://code.google.com/apis/kml/documentation/kmlreference.html#point">KML Point Geometry</a>
    /// with support for the <see href="http://code.google.com/apis/kml/documentation/altitudemode.html#altitudemode">Altitude Mode</see>
    /// <para>&#160;</para>
    /// </summary>
    internal sealed class KmlPoint : Geometry2, IPlacemark {
        #region Public Constant Fields

        /// <summary>
        /// Name of this KML geometry element.
        /// <para>&#160;</para>
        /// </summary>
        internal const string PointElementName = "Point";

        #endregion Public Constant Fields
        #region Private Constant Fields

        /// <summary>
        /// Name of this KML element.
        /// <para>&#160;</para>
        /// </summary>
        private const string ExtrudeElementName = "extrude";

        /// <summary>
        /// Name of this KML element.
        /// <para>&#160;</para>
        /// </summary>
        private const string AltitudeModeElementName = "altitudeMode";

        /// <summary>
        /// Name of this KML element.
        /// <para>&#160;</para>
        /// </summary>
        private const string CoordinatesElementName = "coordinates";

        /// <summary>
        /// Default value for the <see cref="Extrude"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private const bool DefaultExtrude = false;

        /// <summary>
        /// Default value for the <see cref="AltitudeMode"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private const AltitudeMode DefaultAltitudeMode = AltitudeMode.ClampToGround;

        #endregion Private Constant Fields
        #region Private Fields

        /// <summary>
        /// Stores the value of the <see cref="Extrude"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private bool extrude;

        /// <summary>
        /// Stores the value of the <see cref="AltitudeMode"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private AltitudeMode altitudeMode;

        /// <summary>
        /// Stores the value of the <see cref="Coordinates"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private Coordinate coordinates;
        #endregion Private Fields
        #region Constructors

        /// <summary>
        /// Constructor for a KML Point.
        /// <para>&#160;</para>
        /// </summary>
        public KmlPoint() {
        }

        #endregion Constructors
        #region Public Properties

        /// <summary>
        /// Defines whether the point is connected to a line which shows its height ontop of the terrain.
        /// <para>&#160;</para>
        /// </summary>
        public bool Extrude {
            get { return extrude; }
            set { extrude = value; }
        }

        /// <summary>
        /// Describes how the point is plotted on the terrain.
        /// <para>&#160;</para>
        /// </summary>
        public AltitudeMode AltitudeMode {
            get { return altitudeMode; }
            set { altitudeMode = value; }
        }

        /// <summary>
        /// Gets or sets the coordinate.
        /// <para>&#160;</para>
        /// </summary>
        public Coordinate Coordinates {
            get { return coordinates; }
            set { coordinates = value; }
        }
        #endregion Public Properties
        #region Inherited Public Members

        /// <summary>
        /// The geometry type to add to the KML Placemark, i.e. 'Point'.
        /// <para>&#160;</para>
        /// </summary>
        protected override string ElementName {
            get { return PointElementName; }
        }

        /// <summary>
        /// Populates the Point with KML data.
        /// <para>&#160;</para>
        /// </summary>
        /// 
        /// <param name="data">
        /// XML element containing the geometry data.
        /// <para>&#160;</para>
        /// </param>
        protected internal override void ReadXml(XElement data) {
            if (data == null) {
                throw ExceptionFactory.nye(StringDecoder.Decode("", 61736));
            }

            SingletonHolder1233.vcw(this, data);

            Nullable<bool> extrude = SingletonHolder1243.vcy(data, ExtrudeElementName);
            this.Extrude = extrude.GetValueOrDefault();

            String altitudeModeString = SingletonHolder1273.vde(data, StringDecoder.Decode("", 63398));
            this.AltitudeMode = my.jfy<AltitudeMode>(AltitudeModeNames.AltitudeModeNames2, altitudeModeString, AltitudeMode.ClampToGround);

            string coordinatesString = SingletonHolder1273.vde(data, CoordinatesElementName);
            this.Coordinates = new Coordinate();
            SingletonHolder1683.vgi(this.Coordinates, coordinatesString, false);
        }

        /// <summary>
        /// Returns the KML element for this element, taking into account any specified settings.
        /// <para>&#160;</para>
        /// </summary>
        protected internal override XElement WriteXml() {
            XElement pointXml = SingletonHolder1323.vdo(this);

            pointXml.Add(new XElement(StringDecoder.Decode("", 60434), this.Extrude));

            if (this.AltitudeMode != AltitudeMode.ClampToGround) {
                string altitudeMode = SingletonHolder1363.vdw(AltitudeModeNames.AltitudeModeNames2, this.AltitudeMode);
                pointXml.Add(new XElement(StringDecoder.Decode("", 62110), altitudeMode));
            }

            string coordinates = SingletonHolder1713.vgo(this.Coordinates);

            pointXml.Add(new XElement(StringDecoder.Decode("", 63232), coordinates));
            return pointXml;
        }

        #endregion Inherited Public Members
    }
}
